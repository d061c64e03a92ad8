/*
 * Loads the window's XAML, then makes the main window its owner.
 */
using System.Windows;

namespace Ellenia.Shelter.Gui.View.Animals
{
	public partial class AddVaccinationView : Window
	{
		public AddVaccinationView()
		{
			InitializeComponent();
			Owner = Application.Current.MainWindow;
		}
	}
}
