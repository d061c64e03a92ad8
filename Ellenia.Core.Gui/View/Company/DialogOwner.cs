using System.Windows;

namespace Ellenia.Core.Gui.View
{
	/// <summary>
	/// The owner of the dialogs: the main window once it is shown; none before (at the start).
	/// </summary>
	internal static class DialogOwner
	{
		public static Window MainWindow
		{
			get
			{
				var main = Application.Current != null ? Application.Current.MainWindow : null;
				return main != null && main.IsLoaded ? main : null;
			}
		}
	}
}
