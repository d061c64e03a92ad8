using System.Windows.Controls;

namespace Ellenia.Core.Gui.View
{
	/// <summary>
	/// The common fields of a scheme's dialog; with TemplateSelectingView bound to Templates it
	/// makes the part every kind of scheme shares.
	/// </summary>
	public partial class SchemeFieldsView : UserControl
	{
		public SchemeFieldsView()
		{
			InitializeComponent();
		}
	}
}
