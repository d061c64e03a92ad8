/*
 * Show loads the user by name and opens the dialog only if that user is found. Validation compares
 * the old password with the stored one, then checks the new password and its repeat. Saving puts
 * the new password on the user object and updates the user through the users' service, passing the
 * logged-in company and name.
 */
using System;
using System.Windows;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Gui.View.Main;
using Ellenia.Core.Services.Model;
using MessageBox = Ellenia.Core.Gui.Model.Base.MessageBox;

namespace Ellenia.Core.Gui.Model.Main
{
	/// <summary>
	/// Changes a user's password: the new one typed twice and, unless withoutOldPassword, the old
	/// one checked first.
	/// </summary>
	public class ChangePwdViewModel : DialogModel
	{
		/// <summary>
		/// This is fixed at construction; it also hides the old-password field through
		/// OldPasswordVisible.
		/// </summary>
		private readonly bool _withoutOldPassword;
		private User _user;
		private string _userName;

		public ChangePwdViewModel(bool withoutOldPassword) : base(new ChangePwdView())
		{
			_withoutOldPassword = withoutOldPassword;
		}

		public string UserName
		{
			get { return _userName; }
			private set { SetProperty(ref _userName, value, () => UserName); }
		}

		public bool OldPasswordVisible
		{
			get { return !_withoutOldPassword; }
		}

		/// <summary>
		/// The passwords are set by the view, password boxes having no binding.
		/// </summary>
		public string OldPassword { get; set; }

		public string NewPassword { get; set; }

		public string NewPassword2 { get; set; }

		/// <summary>
		/// True when the password of the user (his symbol) was changed.
		/// </summary>
		public bool Show(string userName, Window owner)
		{
			try
			{
				// A read failure or a missing user returns false without showing the dialog.
				_user = ServiceLocator.GetService<IUserService>().GetUser(userName);
			}
			catch (Exception ex)
			{
				MessageBox.ShowError("Nie można odczytać danych użytkownika", ex, owner);
				return false;
			}

			if (_user == null)
			{
				MessageBox.ShowMessage("Nie znaleziono użytkownika " + userName, true);
				return false;
			}

			// A user with symbol "adm" and name "Admin" is shown as "adm (Admin)"; without a name,
			// only the symbol is shown.
			UserName = string.IsNullOrEmpty(_user.Name) ? _user.Symbol : string.Format("{0} ({1})", _user.Symbol, _user.Name);
			// Without an owner, the base Show is used.
			return owner != null ? Show(owner) : Show();
		}

		protected override bool OnValidate(int page)
		{
			if (!_withoutOldPassword)
				Validate(() => OldPassword, x => (x ?? "") != (_user.Password ?? ""), "Nieprawidłowe obecne hasło.");
			// The repeat is checked only when Validate returns true for the new password, so an
			// empty new password gives one message, not two.
			if (Validate(() => NewPassword, string.IsNullOrEmpty, "Nowe hasło nie może być puste."))
				Validate(() => NewPassword2, x => x != NewPassword, "Powtórzone hasło różni się od nowego.");
			return base.OnValidate(page);
		}

		protected override bool OnSaving()
		{
			try
			{
				_user.Password = NewPassword;
				// When no one is logged in, company id 0 and a null name are passed with the
				// update.
				var identity = PrincipalHelper.Identity;
				ServiceLocator.GetService<IUserService>().UpdateUser(_user, true, identity?.Company?.Id ?? 0, identity?.Name);
				return base.OnSaving();
			}
			catch (Exception ex)
			{
				MessageBox.ShowError("Nie można zapisać nowego hasła", ex, View);
				return false;
			}
		}
	}
}
