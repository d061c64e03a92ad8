using System.Windows;
using System.Windows.Controls;
using Ellenia.Core.Gui.Model;

namespace Ellenia.Core.Gui.View
{
	public partial class UserPasswordView : Window
	{
		public UserPasswordView()
		{
			InitializeComponent();
			Owner = DialogOwner.MainWindow;
		}

		// A PasswordBox does not bind its password: it is handed to the view model as typed.
		private void OnPasswordChanged(object sender, RoutedEventArgs e)
		{
			((UserPasswordViewModel)DataContext).Password = ((PasswordBox)sender).Password;
		}

		private void OnPassword2Changed(object sender, RoutedEventArgs e)
		{
			((UserPasswordViewModel)DataContext).Password2 = ((PasswordBox)sender).Password;
		}
	}
}
