/*
 * Code-behind of the company users view; it only loads its markup.
 */
using System.Windows.Controls;

namespace Ellenia.Core.Gui.View
{
	public partial class CompanyUsersView : UserControl
	{
		public CompanyUsersView()
		{
			InitializeComponent();
		}
	}
}
