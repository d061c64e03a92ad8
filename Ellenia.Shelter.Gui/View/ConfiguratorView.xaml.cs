using System.Windows;
using System.Windows.Controls;
using Ellenia.Shelter.Gui.Model.Main;

namespace Ellenia.Shelter.Gui.View
{
	public partial class ConfiguratorView : Window
	{
		public ConfiguratorView()
		{
			InitializeComponent();
			Owner = Application.Current.MainWindow;
		}

		// A PasswordBox does not bind its password: it is handed to the view model as typed.
		private void OnPassword1Changed(object sender, RoutedEventArgs e)
		{
			((ConfiguratorViewModel)DataContext).Password1 = ((PasswordBox)sender).Password;
		}

		private void OnPassword2Changed(object sender, RoutedEventArgs e)
		{
			((ConfiguratorViewModel)DataContext).Password2 = ((PasswordBox)sender).Password;
		}
	}
}
