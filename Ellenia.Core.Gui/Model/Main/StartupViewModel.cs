using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Services.Model;

namespace Ellenia.Core.Gui.Model.Main
{
	/// <summary>
	/// The login screen of the main window: the employees of the company (point), the password
	/// checked against the stored one, and the last user remembered when settings ask for it.
	/// </summary>
	public class StartupViewModel : ValidationViewModel
	{
		/// <summary>Id of the setting holding the last logged-in user (CoreSettings.LastLoggedUser).</summary>
		private const int LastLoggedUserSetting = 205;

		/// <summary>Id of the setting that turns remembering on (CoreSettings.RememberLastLoggedUser).</summary>
		private const int RememberLastLoggedUserSetting = 207;

		private readonly Func<int, CoreSettings> _getCompanySettings;
		private readonly Func<bool> _initBarcodeReader;
		private bool _isVisible = true;
		private string _companyName;
		private IList<User> _users = new List<User>();
		private User _selectedUser;
		private string _password;
		private string _licenceInfo;
		private bool _isDemo;
		private User _user;

		/// <summary>
		/// getCompanySettings gives a company's settings, initBarcodeReader starts the barcode
		/// reader at login (false when it fails).
		/// </summary>
		public StartupViewModel(Func<int, CoreSettings> getCompanySettings, Func<bool> initBarcodeReader)
		{
			_getCompanySettings = getCompanySettings;
			_initBarcodeReader = initBarcodeReader;
			LoginCommand = new DelegateCommand(OnLogin);
			CheckLicence(License.Current);
		}

		public event EventHandler<UserLoggedArgs> UserLogged;

		public ICommand LoginCommand { get; private set; }

		/// <summary>
		/// Shown again at logout, with the users read anew.
		/// </summary>
		public bool IsVisible
		{
			get { return _isVisible; }
			set
			{
				if (SetProperty(ref _isVisible, value, () => IsVisible) && value)
					Refresh();
			}
		}

		public string CompanyName
		{
			get { return _companyName; }
			private set { SetProperty(ref _companyName, value, () => CompanyName); }
		}

		public IList<User> Users
		{
			get { return _users; }
			private set { SetProperty(ref _users, value, () => Users); }
		}

		public User SelectedUser
		{
			get { return _selectedUser; }
			set { SetProperty(ref _selectedUser, value, () => SelectedUser); }
		}

		/// <summary>
		/// The typed password; the view sets it, a password box having no binding.
		/// </summary>
		public string Password
		{
			get { return _password; }
			set { _password = value; }
		}

		public string LicenceInfo
		{
			get { return _licenceInfo; }
			private set { SetProperty(ref _licenceInfo, value, () => LicenceInfo); }
		}

		public bool IsDemo
		{
			get { return _isDemo; }
			private set { SetProperty(ref _isDemo, value, () => IsDemo); }
		}

		/// <summary>
		/// Shows what the licence allows: its number and updates, or how long the demo takes new
		/// operations.
		/// </summary>
		public void CheckLicence(License license)
		{
			IsDemo = license == null || license.IsDemo;
			if (license == null)
				LicenceInfo = "Brak licencji programu.";
			else if (!license.IsDemo)
				LicenceInfo = string.Format("Licencja nr {0}, aktualizacje do {1:d}.", license.Id, license.UpdatesTo);
			else if (license.DemoExpired(DateTime.Today))
				LicenceInfo = string.Format("Wersja demonstracyjna: okres próbny minął {0:d}. Nowych operacji nie można już zapisywać; wczytaj klucz licencyjny.", license.DatabaseCreated.AddMonths(3));
			else
				LicenceInfo = string.Format("Wersja demonstracyjna: operacje można zapisywać do {0:d}.", license.DatabaseCreated.AddMonths(3));
		}

		/// <summary>
		/// Reads the company's employees who may log in, and selects the last one when remembered.
		/// </summary>
		public void Refresh()
		{
			var company = PrincipalHelper.Identity?.Company;
			CompanyName = company?.Name;
			Users = new List<User>();
			SelectedUser = null;
			if (company == null)
				return;

			try
			{
				var users = ServiceLocator.GetService<ICompanyService>().GetCompany(company.Id, true).Users
					.Where(x => x.Type == 0 && x.IsActive && !x.IsBlocked)
					.OrderBy(x => x.Symbol)
					.ToList();
				Users = users;

				var settings = ServiceLocator.GetService<ISettingsService>();
				if (settings.GetSetting(RememberLastLoggedUserSetting, company.Id).BoolValue)
				{
					var last = settings.GetSetting(LastLoggedUserSetting, company.Id).Value;
					SelectedUser = users.FirstOrDefault(x => x.Symbol == last);
				}
			}
			catch (Exception ex)
			{
				MessageBox.ShowError("Nie można odczytać listy użytkowników", ex);
			}
		}

		/// <summary>
		/// The user is read anew, so that a changed password, block or permission counts at once.
		/// An account with no password cannot log in.
		/// </summary>
		protected override bool OnValidate(int page)
		{
			_user = null;
			if (Validate(() => CompanyName, x => PrincipalHelper.Identity?.Company == null, "Brak danych firmy.")
				&& Validate(() => SelectedUser, x => x == null, "Wybierz użytkownika."))
			{
				var user = ServiceLocator.GetService<IUserService>().GetUser(SelectedUser.Symbol);
				if (Validate(() => SelectedUser, x => user == null || !user.IsActive || user.IsBlocked, "Konto użytkownika jest nieaktywne lub zablokowane.")
					&& Validate(() => Password, x => string.IsNullOrEmpty(user.Password), "Użytkownik nie ma nadanego hasła: nadaje je administrator programu.")
					&& Validate(() => Password, x => x != user.Password, "Nieprawidłowe hasło."))
					_user = user;
			}
			return base.OnValidate(page);
		}

		private void OnLogin()
		{
			try
			{
				if (!ValidatePage(0) || _user == null)
					return;
			}
			catch (Exception ex)
			{
				MessageBox.ShowError("Nie można sprawdzić danych użytkownika", ex);
				return;
			}

			var company = PrincipalHelper.Identity.Company;
			RememberUser(company, _user.Symbol);
			InitBarcodeReader(company);

			Password = null;
			UserLogged?.Invoke(this, new UserLoggedArgs(new SecurityContext(_user), company));
		}

		private void RememberUser(Company company, string symbol)
		{
			try
			{
				var settings = ServiceLocator.GetService<ISettingsService>();
				if (!settings.GetSetting(RememberLastLoggedUserSetting, company.Id).BoolValue)
					return;

				var last = settings.GetSetting(LastLoggedUserSetting, company.Id);
				if (last.Value == symbol)
					return;

				last.Value = symbol;
				settings.UpdateSetting(last, company.Id, symbol);
			}
			catch (Exception ex)
			{
				// Logging in goes on: only the remembering failed.
				MessageBox.ShowError("Nie można zapamiętać ostatniego użytkownika", ex);
			}
		}

		/// <summary>
		/// Starts the barcode reader when the company has one (setting 403).
		/// </summary>
		private void InitBarcodeReader(Company company)
		{
			var settings = _getCompanySettings(company.Id);
			if (settings != null && settings.BarCodeCOM > 0 && !_initBarcodeReader())
				MessageBox.ShowMessage(string.Format("Nie udało się uruchomić czytnika kodów kreskowych (port {0}).", settings.BarCodeCOMName), true);
		}
	}
}
