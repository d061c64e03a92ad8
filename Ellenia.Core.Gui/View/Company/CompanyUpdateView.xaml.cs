/*
 * Loads the company editing window, owned by the main window once that is loaded.
 */
using System.Windows;

namespace Ellenia.Core.Gui.View
{
	public partial class CompanyUpdateView : Window
	{
		public CompanyUpdateView()
		{
			InitializeComponent();
			Owner = DialogOwner.MainWindow;
		}
	}
}
