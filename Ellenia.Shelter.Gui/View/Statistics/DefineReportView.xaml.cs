/*
 * Report definition window, owned by the application's main window from construction.
 */
using System.Windows;

namespace Ellenia.Shelter.Gui.View.Statistics
{
	public partial class DefineReportView : Window
	{
		public DefineReportView()
		{
			InitializeComponent();
			Owner = Application.Current.MainWindow;
		}
	}
}
