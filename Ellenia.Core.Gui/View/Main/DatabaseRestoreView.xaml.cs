/*
 * Dialog window that loads its markup, then lets DialogOwner set its owner.
 */
using System.Windows;

namespace Ellenia.Core.Gui.View.Main
{
	public partial class DatabaseRestoreView : Window
	{
		public DatabaseRestoreView()
		{
			InitializeComponent();
			DialogOwner.Set(this);
		}
	}
}
