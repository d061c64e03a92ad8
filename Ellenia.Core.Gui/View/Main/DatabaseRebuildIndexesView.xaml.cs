/*
 * Loads the rebuild indexes window's markup, then passes it to DialogOwner.Set.
 */
using System.Windows;

namespace Ellenia.Core.Gui.View.Main
{
	public partial class DatabaseRebuildIndexesView : Window
	{
		public DatabaseRebuildIndexesView()
		{
			InitializeComponent();
			DialogOwner.Set(this);
		}
	}
}
