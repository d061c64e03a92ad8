/*
 * Loads the database archive window's markup, then passes it to DialogOwner.Set.
 */
using System.Windows;

namespace Ellenia.Core.Gui.View.Main
{
	public partial class DatabaseArchiveView : Window
	{
		public DatabaseArchiveView()
		{
			InitializeComponent();
			DialogOwner.Set(this);
		}
	}
}
