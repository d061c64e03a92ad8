using System.Windows;
using Ellenia.Core.Gui.Model.Main;

namespace Ellenia.Core.Gui.View.Main
{
	public partial class ChangePwdView : Window
	{
		public ChangePwdView()
		{
			InitializeComponent();
			DialogOwner.Set(this);
		}

		/// <summary>
		/// Password boxes have no binding: their text is handed to the view model as typed.
		/// </summary>
		private void OnPasswordChanged(object sender, RoutedEventArgs e)
		{
			var model = DataContext as ChangePwdViewModel;
			if (model == null)
				return;

			model.OldPassword = oldPassword.Password;
			model.NewPassword = newPassword.Password;
			model.NewPassword2 = newPassword2.Password;
		}
	}
}
