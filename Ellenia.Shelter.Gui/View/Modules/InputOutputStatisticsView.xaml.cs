using System.Windows.Controls;

namespace Ellenia.Shelter.Gui.View.Modules
{
	/// <summary>
	/// The statistic of admissions and releases (DataContext: InputOutputStatisticViewModel).
	/// </summary>
	public partial class InputOutputStatisticsView : UserControl
	{
		public InputOutputStatisticsView()
		{
			InitializeComponent();
		}
	}
}
