/*
 * Dialog window: its markup loads first, then DialogOwner may attach the owner.
 */
using System.Windows;

namespace Ellenia.Core.Gui.View.Main
{
	public partial class TechnicalSettingsView : Window
	{
		public TechnicalSettingsView()
		{
			InitializeComponent();
			DialogOwner.Set(this);
		}
	}
}
