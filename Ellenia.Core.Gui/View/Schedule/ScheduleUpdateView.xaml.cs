/*
 * Dialog window whose owner becomes the application's main window, but only once that window has
 * loaded.
 */
using System.Windows;

namespace Ellenia.Core.Gui.View
{
	public partial class ScheduleUpdateView : Window
	{
		public ScheduleUpdateView()
		{
			InitializeComponent();
			if (Application.Current != null && Application.Current.MainWindow != null && Application.Current.MainWindow.IsLoaded)
				Owner = Application.Current.MainWindow;
		}
	}
}
