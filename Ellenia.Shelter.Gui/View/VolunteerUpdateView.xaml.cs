/*
 * Volunteer edit window, owned by the application's main window from construction.
 */
using System.Windows;

namespace Ellenia.Shelter.Gui.View
{
	public partial class VolunteerUpdateView : Window
	{
		public VolunteerUpdateView()
		{
			InitializeComponent();
			Owner = Application.Current.MainWindow;
		}
	}
}
