using System.Windows.Controls;

namespace Ellenia.Shelter.Gui.View.Modules
{
	/// <summary>
	/// The statistic of the animals' stay (DataContext: AnimalStateStatisticViewModel).
	/// </summary>
	public partial class AnimalStateStatisticsView : UserControl
	{
		public AnimalStateStatisticsView()
		{
			InitializeComponent();
		}
	}
}
