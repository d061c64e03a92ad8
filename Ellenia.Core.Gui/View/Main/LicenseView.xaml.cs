/*
 * Window that loads its markup, then takes the main window as owner.
 */
using System.Windows;

namespace Ellenia.Core.Gui.View.Main
{
	public partial class LicenseView : Window
	{
		public LicenseView()
		{
			InitializeComponent();
			DialogOwner.Set(this);
		}
	}
}
