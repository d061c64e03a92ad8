using System.Windows.Controls;

namespace Ellenia.Shelter.Gui.View.Common
{
	public partial class CustomerDataView : UserControl
	{
		public CustomerDataView()
		{
			InitializeComponent();
		}
	}
}
