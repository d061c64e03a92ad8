using System.Windows.Controls;
using System.Windows.Input;

namespace Ellenia.Shelter.Gui.View.Modules
{
	/// <summary>
	/// The customer's animals tab (DataContext: CustomerAnimalsViewModel). A double-click on a row shows the animal's card.
	/// </summary>
	public partial class CustomerAnimalsTabView : UserControl
	{
		public CustomerAnimalsTabView()
		{
			InitializeComponent();
		}

		private void Items_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			ModuleCommands.OnRowDoubleClick(items, e);
		}
	}
}
