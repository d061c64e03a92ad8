/*
 * Report filter window, owned by the application's main window from the moment it is built.
 */
using System.Windows;

namespace Ellenia.Shelter.Gui.View.Statistics
{
	public partial class OthersStatisticsFilterView : Window
	{
		public OthersStatisticsFilterView()
		{
			InitializeComponent();
			Owner = Application.Current.MainWindow;
		}
	}
}
