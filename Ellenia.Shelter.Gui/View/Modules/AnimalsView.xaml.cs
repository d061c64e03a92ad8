using System.Windows.Controls;
using System.Windows.Input;

namespace Ellenia.Shelter.Gui.View.Modules
{
	/// <summary>
	/// The register of the animals in the shelter (DataContext: AnimalsViewModel). A double-click on a row shows its details.
	/// </summary>
	public partial class AnimalsView : UserControl
	{
		public AnimalsView()
		{
			InitializeComponent();
		}

		private void Items_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			ModuleCommands.OnRowDoubleClick(items, e);
		}
	}
}
