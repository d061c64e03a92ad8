using System.Windows.Controls;

namespace Ellenia.Core.Gui.View
{
	public partial class SettingsView : UserControl
	{
		public SettingsView()
		{
			// The view is defined entirely in XAML; the constructor only loads it.
			InitializeComponent();
		}
	}
}
