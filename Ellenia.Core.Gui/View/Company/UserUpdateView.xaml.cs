using System.Windows;
using System.Windows.Controls;
using Ellenia.Core.Gui.Model;

namespace Ellenia.Core.Gui.View
{
	public partial class UserUpdateView : Window
	{
		public UserUpdateView()
		{
			InitializeComponent();
			Owner = DialogOwner.MainWindow;
		}

		// A PasswordBox does not bind its password: it is handed to the view model as typed.
		private void OnPasswordChanged(object sender, RoutedEventArgs e)
		{
			((UserUpdateViewModel)DataContext).Password = ((PasswordBox)sender).Password;
		}

		private void OnPassword2Changed(object sender, RoutedEventArgs e)
		{
			((UserUpdateViewModel)DataContext).Password2 = ((PasswordBox)sender).Password;
		}
	}
}
