using System.Windows;

namespace Ellenia.Core.Gui.View.Main
{
	/// <summary>
	/// Gives a dialog the main window as its owner once that window is shown; before it is (the
	/// configurator at the first start), the dialog stands alone.
	/// </summary>
	internal static class DialogOwner
	{
		public static void Set(Window dialog)
		{
			var main = Application.Current?.MainWindow;
			if (main != null && main != dialog && main.IsLoaded && main.IsVisible)
				dialog.Owner = main;
		}
	}
}
