/*
 * Loads the window's XAML, then makes the main window its owner.
 */
using System.Windows;

namespace Ellenia.Shelter.Gui.View.Animals
{
	public partial class VacinationGroupView : Window
	{
		public VacinationGroupView()
		{
			InitializeComponent();
			Owner = Application.Current.MainWindow;
		}
	}
}
