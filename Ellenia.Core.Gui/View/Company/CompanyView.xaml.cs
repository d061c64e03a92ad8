/*
 * Code-behind of the company view; it only loads its markup.
 */
using System.Windows.Controls;

namespace Ellenia.Core.Gui.View
{
	public partial class CompanyView : UserControl
	{
		public CompanyView()
		{
			InitializeComponent();
		}
	}
}
