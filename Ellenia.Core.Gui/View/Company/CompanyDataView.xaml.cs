/*
 * Code-behind of the company data view; it only loads its markup.
 */
using System.Windows.Controls;

namespace Ellenia.Core.Gui.View
{
	public partial class CompanyDataView : UserControl
	{
		public CompanyDataView()
		{
			InitializeComponent();
		}
	}
}
