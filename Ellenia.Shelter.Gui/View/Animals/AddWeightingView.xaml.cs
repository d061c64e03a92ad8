/*
 * Loads its XAML and makes the main window its owner.
 */
using System.Windows;

namespace Ellenia.Shelter.Gui.View.Animals
{
	public partial class AddWeightingView : Window
	{
		public AddWeightingView()
		{
			InitializeComponent();
			Owner = Application.Current.MainWindow;
		}
	}
}
