/*
 * Loads the About window's markup, then passes the window to DialogOwner.Set.
 */
using System.Windows;

namespace Ellenia.Core.Gui.View.Main
{
	public partial class AboutView : Window
	{
		public AboutView()
		{
			InitializeComponent();
			DialogOwner.Set(this);
		}
	}
}
