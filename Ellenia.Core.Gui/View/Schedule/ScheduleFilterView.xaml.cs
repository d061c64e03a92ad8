/*
 * User control whose code only loads its markup; the rest lives in XAML.
 */
using System.Windows.Controls;

namespace Ellenia.Core.Gui.View
{
	public partial class ScheduleFilterView : UserControl
	{
		public ScheduleFilterView()
		{
			InitializeComponent();
		}
	}
}
