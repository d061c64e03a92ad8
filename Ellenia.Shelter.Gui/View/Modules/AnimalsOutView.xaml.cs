using System.Windows.Controls;
using System.Windows.Input;

namespace Ellenia.Shelter.Gui.View.Modules
{
	/// <summary>
	/// The register of the released animals (DataContext: AnimalsOutViewModel). A double-click on a row shows its details.
	/// </summary>
	public partial class AnimalsOutView : UserControl
	{
		public AnimalsOutView()
		{
			InitializeComponent();
		}

		private void Items_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			ModuleCommands.OnRowDoubleClick(items, e);
		}
	}
}
