/*
 * Loads the database create window's markup, then passes it to DialogOwner.Set.
 */
using System.Windows;

namespace Ellenia.Core.Gui.View.Main
{
	public partial class DatabaseCreateView : Window
	{
		public DatabaseCreateView()
		{
			InitializeComponent();
			DialogOwner.Set(this);
		}
	}
}
