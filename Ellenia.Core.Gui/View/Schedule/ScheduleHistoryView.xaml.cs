/*
 * User control whose code does nothing beyond loading its markup.
 */
using System.Windows.Controls;

namespace Ellenia.Core.Gui.View
{
	public partial class ScheduleHistoryView : UserControl
	{
		public ScheduleHistoryView()
		{
			InitializeComponent();
		}
	}
}
