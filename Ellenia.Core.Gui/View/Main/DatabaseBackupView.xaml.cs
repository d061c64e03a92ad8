/*
 * Loads the database backup window's markup, then passes it to DialogOwner.Set.
 */
using System.Windows;

namespace Ellenia.Core.Gui.View.Main
{
	public partial class DatabaseBackupView : Window
	{
		public DatabaseBackupView()
		{
			InitializeComponent();
			DialogOwner.Set(this);
		}
	}
}
