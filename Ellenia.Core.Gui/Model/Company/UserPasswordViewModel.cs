/*
 * Sets a new password for a user in a dialog. Validation requires a non-empty password and an
 * identical repetition. On save, the password is written to the user and sent through UpdateUser
 * with the current point and user.
 */
using System;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Gui.View;
using Ellenia.Core.Services.Model;

namespace Ellenia.Core.Gui.Model
{
	/// <summary>
	/// Dialog that gives a user a new password, typed twice.
	/// </summary>
	public class UserPasswordViewModel : DialogModel<User>
	{
		private string _password;
		private string _password2;

		public UserPasswordViewModel(User user)
			: base(new UserPasswordView())
		{
			Item = user;
		}

		public string Title
		{
			// The title depends on Item, so it is valid only once the constructor has set Item.
			get { return "Hasło użytkownika " + Item.Symbol; }
		}

		public string Password
		{
			get { return _password; }
			set { SetProperty(ref _password, value, () => Password); }
		}

		public string Password2
		{
			get { return _password2; }
			set { SetProperty(ref _password2, value, () => Password2); }
		}

		protected override bool OnValidate(int page)
		{
			Validate(() => Password, x => string.IsNullOrEmpty(x), "Podaj nowe hasło");
			// The repetition is compared with Password as currently typed, so it is checked again
			// on every validation. When both are empty, only the first check fails.
			Validate(() => Password2, x => x != Password, "Hasło i jego powtórzenie różnią się");
			return base.OnValidate(page);
		}

		protected override bool OnSaving()
		{
			// The password is put on the user before the call, so the user object keeps it even if
			// the call throws.
			Item.Password = Password;
			try
			{
				ServiceLocator.GetService<IUserService>().UpdateUser(Item, true, CurrentPoint.Id, CurrentPoint.User);
			}
			catch (Exception ex)
			{
				MessageBox.ShowError("Nie można zmienić hasła", ex);
				// Returning false reports the save as failed after the error is shown.
				return false;
			}
			return base.OnSaving();
		}
	}
}
