/*
 * Code-behind of the schemes view; it only loads its markup.
 */
using System.Windows.Controls;

namespace Ellenia.Core.Gui.View
{
	public partial class SchemesView : UserControl
	{
		public SchemesView()
		{
			InitializeComponent();
		}
	}
}
