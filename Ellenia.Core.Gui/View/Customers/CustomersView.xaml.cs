/*
 * Code-behind of the customers view; it only loads its markup.
 */
using System.Windows.Controls;

namespace Ellenia.Core.Gui.View
{
	public partial class CustomersView : UserControl
	{
		public CustomersView()
		{
			InitializeComponent();
		}
	}
}
