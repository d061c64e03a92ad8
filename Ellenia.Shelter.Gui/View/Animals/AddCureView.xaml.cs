/*
 * Loads its XAML and makes the main window its owner.
 */
using System.Windows;

namespace Ellenia.Shelter.Gui.View.Animals
{
	public partial class AddCureView : Window
	{
		public AddCureView()
		{
			InitializeComponent();
			Owner = Application.Current.MainWindow;
		}
	}
}
