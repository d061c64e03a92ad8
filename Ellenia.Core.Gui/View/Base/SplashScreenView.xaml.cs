/*
 * Code-behind of the splash screen window; it only loads its markup.
 */
using System.Windows;

namespace Ellenia.Core.Gui.View.Base
{
	public partial class SplashScreenView : Window
	{
		public SplashScreenView()
		{
			InitializeComponent();
		}
	}
}
