/*
 * User control with no code besides loading the markup that defines it.
 */
using System.Windows.Controls;

namespace Ellenia.Core.Gui.View
{
	public partial class ScheduleTasksView : UserControl
	{
		public ScheduleTasksView()
		{
			InitializeComponent();
		}
	}
}
