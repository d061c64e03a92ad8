using System.Windows.Controls;
using System.Windows.Input;

namespace Ellenia.Shelter.Gui.View.Modules
{
	/// <summary>
	/// The customer's notifications tab (DataContext: CustomerNotificationsViewModel). A double-click on a row shows the notification's card.
	/// </summary>
	public partial class CustomerNotificationsTabView : UserControl
	{
		public CustomerNotificationsTabView()
		{
			InitializeComponent();
		}

		private void Items_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			ModuleCommands.OnRowDoubleClick(items, e);
		}
	}
}
