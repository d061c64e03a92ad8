/*
 * Code-behind of the dialog buttons control; it only loads its markup.
 */
using System.Windows.Controls;

namespace Ellenia.Core.Gui.View.Base
{
	public partial class DialogButtons : UserControl
	{
		public DialogButtons()
		{
			InitializeComponent();
		}
	}
}
