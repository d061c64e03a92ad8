using System.Windows.Controls;
using System.Windows.Input;

namespace Ellenia.Shelter.Gui.View.Modules
{
	/// <summary>
	/// The defined reports (DataContext: OthersStatisticsViewModel). A double-click on a row
	/// prints the report, as Enter does.
	/// </summary>
	public partial class OthersStatisticsView : UserControl
	{
		public OthersStatisticsView()
		{
			InitializeComponent();
		}

		private void Items_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			ModuleCommands.OnRowDoubleClick(items, e);
		}
	}
}
