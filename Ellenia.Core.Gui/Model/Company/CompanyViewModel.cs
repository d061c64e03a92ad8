using System;
using System.Collections.Generic;
using System.Windows.Input;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Services.Model;
using Ellenia.Core.Services.Model.Security;

namespace Ellenia.Core.Gui.Model
{
	/// <summary>
	/// The company module: the data of the current point, edited and saved through
	/// ICoreConfigurationService.UpdateCompany, and its pages: users (0) and points (1). The
	/// commands of a page are shown while the page is selected.
	/// </summary>
	public class CompanyViewModel : ModuleViewModel
	{
		private readonly Action _currentUserModified;
		private readonly Action _usersModified;
		private readonly Func<CoreSettings> _getSettings;
		private int _selectedPage;
		private Company _company;

		/// <param name="allPermissions">The tree of permissions given to users.</param>
		/// <param name="currentUserModified">Called when the logged-in user's own account changed.</param>
		/// <param name="usersModified">Called when any user changed.</param>
		/// <param name="getSettings">The program's settings (letter case of names).</param>
		public CompanyViewModel(IList<Permission> allPermissions, Action currentUserModified, Action usersModified, Func<CoreSettings> getSettings)
		{
			_currentUserModified = currentUserModified;
			_usersModified = usersModified;
			_getSettings = getSettings;
			CompanyUsersViewModel = new CompanyUsersViewModel(this, allPermissions);
			CompanyPointsViewModel = new CompanyPointsViewModel(this, getSettings);
			EditCompanyCommand = new DelegateCommand(OnEditCompany);
		}

		/// <summary>
		/// The data of the current point as last read.
		/// </summary>
		public Company Company
		{
			get { return _company; }
			private set { SetProperty(ref _company, value, () => Company); }
		}

		public CompanyUsersViewModel CompanyUsersViewModel { get; private set; }

		public CompanyPointsViewModel CompanyPointsViewModel { get; private set; }

		public ICommand EditCompanyCommand { get; private set; }

		/// <summary>
		/// The selected page (tab): 0 users, 1 points; a derived module may add its own.
		/// </summary>
		public int SelectedPage
		{
			get { return _selectedPage; }
			set
			{
				if (!SetProperty(ref _selectedPage, value, () => SelectedPage))
					return;
				RefreshDetails();
				RefreshCommandsState();
			}
		}

		/// <summary>
		/// The database holds more than one point.
		/// </summary>
		public bool ManyPoints
		{
			get { return Company != null && Company.TotalCount > 1; }
		}

		public bool IsActive(int page)
		{
			return SelectedPage == page;
		}

		/// <summary>
		/// Tells the program that users changed (its lists of users are read anew).
		/// </summary>
		public void AnyUserModified()
		{
			if (_usersModified != null)
				_usersModified();
		}

		protected override IList<ModuleCommand> BuildCommands(IModuleCommandBuilder mcBuilder)
		{
			var commands = mcBuilder
				.AddNewCommand(EditCompanyCommand, "Dane firmy", "Zmień nazwę, adres i pozostałe dane firmy", "510", "edit.png")
				.ToList();
			foreach (var command in CompanyUsersViewModel.Commands)
				commands.Add(command);
			foreach (var command in CompanyPointsViewModel.Commands)
				commands.Add(command);
			return commands;
		}

		protected override void OnActivate()
		{
			base.OnActivate();
			LoadCompany();
			RefreshDetails();
		}

		/// <summary>
		/// Reads the selected page anew.
		/// </summary>
		protected virtual void RefreshDetails()
		{
			switch (SelectedPage)
			{
				case 0:
					CompanyUsersViewModel.Refresh();
					break;
				case 1:
					CompanyPointsViewModel.Refresh();
					break;
			}
		}

		/// <summary>
		/// The logged-in user's own account changed: he logs in anew.
		/// </summary>
		internal void OnCurrentUserModified()
		{
			MessageBox.ShowMessage("Zmieniono konto zalogowanego użytkownika. Zaloguj się ponownie.");
			if (_currentUserModified != null)
				_currentUserModified();
		}

		/// <summary>
		/// Points were added or changed: the current point is read anew, with their count.
		/// </summary>
		internal void PointsModified()
		{
			LoadCompany();
		}

		private void LoadCompany()
		{
			Company = ServiceLocator.GetService<ICompanyService>().GetCompany(CurrentPoint.Id, false);
			// The program reads the point from the identity: it gets the data as saved.
			var identity = PrincipalHelper.Identity;
			if (identity != null && identity.Company != null && Company != null && identity.Company.Id == Company.Id)
				identity.Company = Company;
			OnPropertyChanged(() => ManyPoints);
		}

		private void OnEditCompany()
		{
			// A fresh copy: the dialog edits it, so a cancelled edit leaves the module as it was.
			var company = ServiceLocator.GetService<ICompanyService>().GetCompany(CurrentPoint.Id, false);
			if (company != null && new CompanyUpdateViewModel(company, "Dane firmy", _getSettings).Show())
			{
				LoadCompany();
				if (SelectedPage == 1)
					CompanyPointsViewModel.Refresh();
			}
		}
	}
}
