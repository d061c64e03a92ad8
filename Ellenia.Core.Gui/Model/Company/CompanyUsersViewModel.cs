using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Services.Model;
using Ellenia.Core.Services.Model.Security;

namespace Ellenia.Core.Gui.Model
{
	/// <summary>
	/// The company's page of users (employees of the current point) with their permissions: add,
	/// edit, delete, block and a new password. A change of the logged-in user's own account ends
	/// his session.
	/// </summary>
	public class CompanyUsersViewModel : ListViewModel<User>
	{
		private const int Page = 0;
		private readonly CompanyViewModel _parent;
		private readonly IList<Permission> _allPermissions;
		private readonly IUserService _userService;

		public CompanyUsersViewModel(CompanyViewModel parent, IList<Permission> allPermissions)
		{
			_parent = parent;
			_allPermissions = allPermissions;
			_userService = ServiceLocator.GetService<IUserService>();
			EditCommand = new DelegateCommand(OnEditUser, () => IsSelectedItem() && Thread.CurrentPrincipal.IsInRole("520"));
		}

		/// <summary>
		/// Edits the selected user (also on a double click in the list).
		/// </summary>
		public ICommand EditCommand { get; private set; }

		protected override IList<ModuleCommand> BuildCommands(IModuleCommandBuilder mcBuilder)
		{
			Func<bool> visible = () => _parent.IsActive(Page);
			return mcBuilder
				.AddNewCommand(new DelegateCommand(OnAddUser), "Dodaj", "Dodaj nowego użytkownika", "520", "add.png", Key.Insert, visible)
				.AddNewCommand(EditCommand, "Edytuj", "Zmień dane i uprawnienia wybranego użytkownika", "520", "edit.png", Key.Return, visible)
				.AddNewCommand(new DelegateCommand(OnDeleteUser, CanChangeAccount), "Usuń", "Usuń wybranego użytkownika", "520", "delete.png", Key.Delete, visible)
				.AddNewCommand(new DelegateCommand(OnBlockUser, CanChangeAccount), Properties.Resources.CMD_USERS_BLOCK, Properties.Resources.CMD_USERS_BLOCK_TOOLTIP, "520", "lock.png", Key.F4, visible)
				.AddNewCommand(new DelegateCommand(OnChangePassword, IsSelectedItem), "Hasło", "Nadaj wybranemu użytkownikowi nowe hasło", "520", "edit.png", Key.None, visible)
				.ToList();
		}

		public override void RefreshCommandsState()
		{
			base.RefreshCommandsState();
			// The company module shows these commands among its own.
			_parent.RefreshCommandsState();
		}

		/// <summary>
		/// Employees (type 0) who work for the current point or for all of them, by symbol.
		/// </summary>
		protected override IList<User> BuildItems()
		{
			var point = ";" + CurrentPoint.Id + ";";
			return _userService.GetUsers(0)
				.Where(x => string.IsNullOrEmpty(x.Points) || x.Points.Contains(point))
				.OrderBy(x => x.Symbol)
				.ToList();
		}

		/// <summary>
		/// Reads the users anew and selects the first.
		/// </summary>
		public void Refresh()
		{
			RefreshItems();
			SelectedItem = Items.FirstOrDefault();
		}

		/// <summary>
		/// The built-in accounts and the user's own are neither deleted nor blocked here.
		/// </summary>
		private bool CanChangeAccount()
		{
			return SelectedItem != null && !SelectedItem.Internal && SelectedItem.Id != CurrentPoint.UserId;
		}

		private void OnAddUser()
		{
			var user = new User { Type = 0, IsActive = true, Permissions = string.Empty };
			if (new UserUpdateViewModel(user, _allPermissions, _parent.ManyPoints).Show())
				Modified(user);
		}

		private void OnEditUser()
		{
			// A fresh copy: the dialog edits it, so a cancelled edit leaves the list as it was.
			var user = _userService.GetUser(SelectedItem.Symbol);
			if (user == null)
			{
				Refresh();
				return;
			}
			if (new UserUpdateViewModel(user, _allPermissions, _parent.ManyPoints).Show())
				Modified(user);
		}

		private void OnDeleteUser()
		{
			if (!MessageBox.ShowQuestion(string.Format("Czy na pewno chcesz usunąć użytkownika {0}?", SelectedItem.Symbol), true, true))
				return;
			var user = SelectedItem;
			_userService.DeleteUser(user.Id, CurrentPoint.Id, CurrentPoint.User);
			Modified(user);
		}

		private void OnBlockUser()
		{
			var user = SelectedItem;
			var question = user.IsBlocked
				? "Czy na pewno chcesz odblokować użytkownika {0}?"
				: "Czy na pewno chcesz zablokować użytkownika {0}? Nie będzie mógł się zalogować.";
			if (!MessageBox.ShowQuestion(string.Format(question, user.Symbol)))
				return;
			_userService.BlockUser(user.Id, !user.IsBlocked, CurrentPoint.Id, CurrentPoint.User);
			Modified(user);
		}

		private void OnChangePassword()
		{
			var user = _userService.GetUser(SelectedItem.Symbol);
			if (user != null && new UserPasswordViewModel(user).Show())
				Modified(user);
		}

		private void Modified(User user)
		{
			RefreshItems();
			SelectedItem = Items.FirstOrDefault(x => x.Id == user.Id) ?? Items.FirstOrDefault();
			_parent.AnyUserModified();
			if (user.Id == CurrentPoint.UserId)
				_parent.OnCurrentUserModified();
		}
	}
}
