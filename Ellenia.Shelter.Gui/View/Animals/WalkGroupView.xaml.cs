/*
 * Loads its XAML and makes the main window its owner.
 */
using System.Windows;

namespace Ellenia.Shelter.Gui.View.Animals
{
	public partial class WalkGroupView : Window
	{
		public WalkGroupView()
		{
			InitializeComponent();
			Owner = Application.Current.MainWindow;
		}
	}
}
