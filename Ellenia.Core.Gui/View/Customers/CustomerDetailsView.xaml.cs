/*
 * Code-behind of the customer details view; it only loads its markup.
 */
using System.Windows.Controls;

namespace Ellenia.Core.Gui.View
{
	public partial class CustomerDetailsView : UserControl
	{
		public CustomerDetailsView()
		{
			InitializeComponent();
		}
	}
}
