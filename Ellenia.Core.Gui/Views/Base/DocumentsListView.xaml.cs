/*
 * Dialog window owned by the loaded main window, unless this window is itself the main window.
 */
using System.Windows;

namespace Ellenia.Core.Gui.Views.Base
{
	public partial class DocumentsListView : Window
	{
		public DocumentsListView()
		{
			InitializeComponent();
			var main = Application.Current != null ? Application.Current.MainWindow : null;
			if (main != null && main != this && main.IsLoaded)
				Owner = main;
		}
	}
}
