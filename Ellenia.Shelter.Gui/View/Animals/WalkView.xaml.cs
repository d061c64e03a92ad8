/*
 * Loads its XAML and makes the main window its owner.
 */
using System.Windows;

namespace Ellenia.Shelter.Gui.View.Animals
{
	public partial class WalkView : Window
	{
		public WalkView()
		{
			InitializeComponent();
			Owner = Application.Current.MainWindow;
		}
	}
}
