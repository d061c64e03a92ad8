/*
 * Loads the customer editing window, owned by the main window once that is loaded.
 */
using System.Windows;

namespace Ellenia.Core.Gui.View
{
	public partial class CustomerUpdateView : Window
	{
		public CustomerUpdateView()
		{
			InitializeComponent();
			Owner = DialogOwner.MainWindow;
		}
	}
}
