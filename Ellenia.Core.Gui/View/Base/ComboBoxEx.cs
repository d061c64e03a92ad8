using System.Windows.Controls;

namespace Ellenia.Core.Gui.View.Base
{
	/// <summary>
	/// The program's drop-down list; views hook its mouse wheel to keep a closed list from
	/// changing while the page scrolls.
	/// </summary>
	public class ComboBoxEx : ComboBox
	{
	}
}
