/*
 * Code-behind of the company points view; it only loads its markup.
 */
using System.Windows.Controls;

namespace Ellenia.Core.Gui.View
{
	public partial class CompanyPointsView : UserControl
	{
		public CompanyPointsView()
		{
			InitializeComponent();
		}
	}
}
