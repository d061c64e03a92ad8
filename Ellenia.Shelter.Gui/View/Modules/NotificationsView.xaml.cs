using System.Windows.Controls;
using System.Windows.Input;

namespace Ellenia.Shelter.Gui.View.Modules
{
	/// <summary>
	/// The register of the notifications (DataContext: NotificationsViewModel). A double-click on a row shows its details.
	/// </summary>
	public partial class NotificationsView : UserControl
	{
		public NotificationsView()
		{
			InitializeComponent();
		}

		private void Items_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			ModuleCommands.OnRowDoubleClick(items, e);
		}
	}
}
