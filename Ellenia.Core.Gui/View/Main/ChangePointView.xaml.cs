/*
 * Loads the change point window's markup, then passes it to DialogOwner.Set.
 */
using System.Windows;

namespace Ellenia.Core.Gui.View.Main
{
	public partial class ChangePointView : Window
	{
		public ChangePointView()
		{
			InitializeComponent();
			DialogOwner.Set(this);
		}
	}
}
