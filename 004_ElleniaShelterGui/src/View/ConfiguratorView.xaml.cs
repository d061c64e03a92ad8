using System.Windows;

namespace Ellenia.Shelter.Gui.View
{
	public partial class ConfiguratorView : Window
	{
		public ConfiguratorView()
		{
			InitializeComponent();
			Owner = Application.Current.MainWindow;
		}
	}
}
