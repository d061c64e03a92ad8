using System;
using System.Collections.Generic;
using System.Linq;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Gui.View;
using Ellenia.Core.Services.Model;
using Ellenia.Core.Services.Model.Security;

namespace Ellenia.Core.Gui.Model
{
	/// <summary>
	/// Dialog with a user of the company: symbol (the login), name, the password of a new user,
	/// the points he works for and his permissions, stored as their ids joined with ";".
	/// </summary>
	public class UserUpdateViewModel : DialogModel<User>
	{
		private readonly IUserService _userService;
		private string _password;
		private string _password2;
		private bool _allPoints;

		public UserUpdateViewModel(User user, IList<Permission> allPermissions, bool manyPoints)
			: base(new UserUpdateView())
		{
			_userService = ServiceLocator.GetService<IUserService>();
			Item = user;
			IsNew = user.Id == 0;
			AllPointsVisible = manyPoints;
			_allPoints = string.IsNullOrEmpty(user.Points);
			var checkedIds = new HashSet<string>((user.Permissions ?? "").Split(new[] { CorePermissions.Separator }, StringSplitOptions.RemoveEmptyEntries));
			Permissions = allPermissions.Select(x => new PermissionViewModel(x, null, checkedIds)).ToList();
		}

		public bool IsNew { get; private set; }

		public string Title
		{
			get { return IsNew ? "Nowy użytkownik" : "Dane użytkownika"; }
		}

		/// <summary>
		/// The built-in accounts (the administrator) keep every permission.
		/// </summary>
		public bool PermissionsEditable
		{
			get { return !Item.Internal; }
		}

		/// <summary>
		/// The built-in accounts keep their symbols, by which the program finds them.
		/// </summary>
		public bool SymbolEditable
		{
			get { return !Item.Internal; }
		}

		public IList<PermissionViewModel> Permissions { get; private set; }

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

		public bool AllPointsVisible { get; private set; }

		/// <summary>
		/// The user works for every point; otherwise for the current one (and those he had).
		/// </summary>
		public bool AllPoints
		{
			get { return _allPoints; }
			set { SetProperty(ref _allPoints, value, () => AllPoints); }
		}

		protected override bool OnValidate(int page)
		{
			if (Validate(() => Item.Symbol, x => string.IsNullOrWhiteSpace(x), "Podaj symbol użytkownika (login)"))
			{
				var other = _userService.GetUser(Item.Symbol.Trim());
				Validate(() => Item.Symbol, x => other != null && other.Id != Item.Id, "Użytkownik o tym symbolu już istnieje");
			}
			Validate(() => Item.Name, x => string.IsNullOrWhiteSpace(x), "Podaj nazwę użytkownika");
			if (IsNew)
			{
				Validate(() => Password, x => string.IsNullOrEmpty(x), "Podaj hasło użytkownika");
				Validate(() => Password2, x => x != Password, "Hasło i jego powtórzenie różnią się");
			}
			return base.OnValidate(page);
		}

		protected override bool OnSaving()
		{
			Item.Symbol = Item.Symbol.Trim();
			Item.Type = 0;
			Item.IsActive = true;
			if (PermissionsEditable)
				Item.Permissions = string.Join(CorePermissions.Separator.ToString(), Permissions.SelectMany(x => x.CheckedIds()).Distinct());
			var point = ";" + CurrentPoint.Id + ";";
			if (AllPoints)
				Item.Points = null;
			else if (string.IsNullOrEmpty(Item.Points))
				Item.Points = point;
			else if (!Item.Points.Contains(point))
				Item.Points += CurrentPoint.Id + ";";
			if (IsNew)
				Item.Password = Password;
			try
			{
				Item.Id = _userService.UpdateUser(Item, IsNew, CurrentPoint.Id, CurrentPoint.User);
			}
			catch (Exception ex)
			{
				MessageBox.ShowError("Nie można zapisać danych użytkownika", ex);
				return false;
			}
			return base.OnSaving();
		}
	}
}
