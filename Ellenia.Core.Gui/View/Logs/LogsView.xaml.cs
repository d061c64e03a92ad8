/*
 * Code-behind of the logs view; it only loads its markup.
 */
using System.Windows.Controls;

namespace Ellenia.Core.Gui.View
{
	public partial class LogsView : UserControl
	{
		public LogsView()
		{
			InitializeComponent();
		}
	}
}
