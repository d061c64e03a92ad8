/*
 * Drives a setup wizard that collects the shelter's name and city and the administrator password,
 * then stores them through the configuration service. OnInitialize resolves the service, sets the
 * demo flag from the license, and loads the company and admin user; the Shelter and Admin setters
 * then prepare the values the pages bind to. Validation runs per page. Saving copies the edited
 * name, city and type onto the company, updates the company and the user, and resets global
 * settings. Help commands open bundled PDFs, and the restore commands open license and database
 * dialogs whose results can feed back into IsDemo.
 */
using Ellenia.Core.Gui.Helpers;
using Ellenia.Core.Gui.Model;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Gui.Model.Main;
using Ellenia.Core.Gui.Properties;
using Ellenia.Core.Services.Model;
using Ellenia.Core.Services.Model.Config;
using Ellenia.Shelter.Gui.Helpers;
using Ellenia.Shelter.Gui.View;
using Ellenia.Shelter.Services.Model;
using System;
using System.Diagnostics;
using System.Reflection;
using System.Linq.Expressions;

namespace Ellenia.Shelter.Gui.Model.Main
{
    public class ConfiguratorViewModel : WizardDialogModel
    {
        // services
        private IConfigurationService _configurationService;

        // properties
        private Company _shelter;
        private string _shelterName;
        private string _shelterCity;
        private int _posId;
        private bool _isDemo;
        private int _optionContract;
        private User _admin;
        private string _password2;
        private string _password1ToolTip;
        private string _password2ToolTip;
        private bool _password1Error;
        private bool _password2Error;        

        /// <summary>
        /// Commands are created here, before OnInitialize, because CheckLicense sets IsDemo, whose
        /// setter casts the restore commands and notifies them.
        /// </summary>
        public ConfiguratorViewModel() : base(new ConfiguratorView(), 3)
        {
            HelpCommand = new DelegateCommand(OnHelp);
            HelpStepByStepCommand = new DelegateCommand(OnHelpStepByStep);
            HelpTemplatesCommand = new DelegateCommand(OnHelpTemplates);
            HelpChangelogCommand = new DelegateCommand(OnHelpChangelog);
            RestoreLicenseCommand = new DelegateCommand(OnRestoreLicense);
            RestoreDatabaseCommand = new DelegateCommand(OnRestoreDatabase);
        }

        protected override void OnInitialize()
        {
            // The service must be resolved first, since CheckLicense is followed by calls on it
            // below.
            _configurationService = ServiceLocator.GetService<IConfigurationService>();

            CheckLicense();
            // The Shelter setter copies name and city into the editable properties, and the Admin
            // setter blanks the password, so the pages start from the stored values with an empty
            // password.
            Shelter = _configurationService.GetCompany(false);
            Admin = ServiceLocator.GetService<IMaintenanceService>().GetAdmin();

            base.OnInitialize();
        }

        protected override bool OnCanceling()
        {
            // && short-circuits, so base.OnCanceling runs only when the user confirms leaving the
            // configurator.
            return (MessageBox.ShowQuestion("Jeśli nie zakończysz procesu konfiguracji, program nie zostanie uruchomiony.\nCzy na pewno chcesz zamnkąć konfigurator?", View) && base.OnCanceling());
        }

        protected override bool OnSaving()
        {
            try
            {
                // Edits live in ShelterName and ShelterCity, not on the company object, so they
                // are copied back here before the update.
                Shelter.Type = (int)CompanyType.Shelter;
                Shelter.Name = ShelterName;
                Shelter.Address.City = ShelterCity;

                _configurationService.UpdateCompany(Shelter, 0, null);
                _configurationService.UpdateUser(Admin, true, 0, null);
                // Settings are reset only after both updates succeed; an exception skips this and
                // base.OnSaving.
                Global.ResetSettings();

                return base.OnSaving();
            }
            catch (Exception ex)
            {
                // Any failure from the updates is shown to the user and reported as an
                // unsuccessful save by returning false.
                MessageBox.ShowError("Wystąpił błąd podczas zapisu danych, operacja nie może być kontynuowana", ex, View);
                return false;
            }
        }

        protected override bool OnValidate(int page)
        {
            // Only pages 1 and 2 have checks here; any other page number goes straight to the base
            // validation.
            if (page == 1)
            {
                Validate(() => ShelterName, x => string.IsNullOrWhiteSpace(x), "Nazwa schroniska nie może być pusta!");
                Validate(() => ShelterCity, x => string.IsNullOrWhiteSpace(x), "Miejscowość schroniska nie może być pusta!");
            }

            if (page == 2)
            {
                // Validate returns true when the check passes, so it is negated to get the error
                // flag, and the tooltip repeats the message only while the flag is set.
                Password1Error = !Validate(() => Password1, x => string.IsNullOrWhiteSpace(x), "Hasło administratora nie może być puste!");
                Password1ToolTip = Password1Error ? "Hasło administratora nie może być puste!" : null;

                // Password2 is compared with Password1, which reads Admin.Password. Two empty
                // entries pass this check, but the first check then fails.
                Password2Error = !Validate(() => Password2, x => x != Password1, "Prawidłowo potwierdź hasło administrator!");
                Password2ToolTip = Password2Error ? "Prawidłowo potwierdź hasło administrator!" : null;
            }
            return base.OnValidate(page);
        }

        public Company Shelter
        {
            get { return _shelter; }
            set
            {
                SetProperty(ref _shelter, value, () => Shelter);
                // Reads value.Address.City, so the company passed in needs a non-null Address.
                ShelterName = value.Name; ShelterCity = value.Address.City;
            }
        }

        public string ShelterName
        {
            get { return _shelterName; }
            set { SetProperty(ref _shelterName, value, () => ShelterName); }
        }

        public string ShelterCity
        {
            get { return _shelterCity; }
            set { SetProperty(ref _shelterCity, value, () => ShelterCity); }
        }

        public int PosId
        {
            get { return _posId; }
            set { SetProperty(ref _posId, value, () => PosId); }
        }

        public bool IsDemo
        {
            get { return _isDemo; }
            // After every assignment, both restore commands raise their can-execute change; the
            // casts assume the DelegateCommand instances made in the constructor.
            set { SetProperty(ref _isDemo, value, () => IsDemo); ((RestoreLicenseCommand as DelegateCommand)).RaiseCanExecuteCommand(); ((RestoreDatabaseCommand as DelegateCommand)).RaiseCanExecuteCommand(); }
        }

        public int OptionContract
        {
            get { return _optionContract; }
            set { SetProperty(ref _optionContract, value, () => OptionContract); }
        }

        public User Admin
        {
            get { return _admin; }
            // The password is blanked on the incoming user object itself before it is stored. As a
            // result, Password1 starts empty, and the later UpdateUser call sends whatever was
            // typed on this same object.
            set { value.Password = string.Empty; SetProperty(ref _admin, value, () => Admin); }
        }

        public string Password1
        {
            // There is no backing field because the first password lives on Admin, so Admin must
            // be set before this property is read or written.
            get { return Admin.Password; }
            set { Admin.Password = value; OnPropertyChanged(() => Password1); }
        }

        public string Password2
        {
            get { return _password2; }
            set { SetProperty(ref _password2, value, () => Password2); }
        }

        public string Password1ToolTip
        {
            get { return _password1ToolTip; }
            set { SetProperty(ref _password1ToolTip, value, () => Password1ToolTip); }
        }

        public string Password2ToolTip
        {
            get { return _password2ToolTip; }
            set { SetProperty(ref _password2ToolTip, value, () => Password2ToolTip); }
        }

        public bool Password1Error
        {
            get { return _password1Error; }
            set { SetProperty(ref _password1Error, value, () => Password1Error); }
        }

        public bool Password2Error
        {
            get { return _password2Error; }
            set { SetProperty(ref _password2Error, value, () => Password2Error); }
        }

        public System.Windows.Input.ICommand HelpCommand { get; set; }
        private void OnHelp()
        {
            try
            {
                // Paths are relative to the application's base directory. Any exception from
                // Process.Start, such as a missing file, is shown with the shared help error text;
                // the other help commands follow the same pattern.
                Process.Start(AppDomain.CurrentDomain.BaseDirectory + @"Help\pomoc.pdf");
            }
            catch (Exception ex)
            {
                MessageBox.ShowError(Resources.APP_HELP_ERROR, ex);
            }
        }

        public System.Windows.Input.ICommand HelpStepByStepCommand { get; set; }
        private void OnHelpStepByStep()
        {
            try
            {
                Process.Start(AppDomain.CurrentDomain.BaseDirectory + @"Help\krok po kroku.pdf");
            }
            catch (Exception ex)
            {
                MessageBox.ShowError(Resources.APP_HELP_ERROR, ex);
            }
        }

        public System.Windows.Input.ICommand HelpChangelogCommand { get; set; }
        private void OnHelpChangelog()
        {
            try
            {
                Process.Start(AppDomain.CurrentDomain.BaseDirectory + @"Help\historia zmian.pdf");
            }
            catch (Exception ex)
            {
                MessageBox.ShowError(Resources.APP_HELP_ERROR, ex);
            }
        }

        public System.Windows.Input.ICommand HelpTemplatesCommand { get; set; }
        private void OnHelpTemplates()
        {
            try
            {
                Process.Start(AppDomain.CurrentDomain.BaseDirectory + @"Help\szablony.pdf");
            }
            catch (Exception ex)
            {
                MessageBox.ShowError(Resources.APP_HELP_ERROR, ex);
            }
        }

        public System.Windows.Input.ICommand RestoreDatabaseCommand { get; set; }
        private void OnRestoreDatabase()
        {
            // Opened with Confirmation set to false and owned by this wizard's view.
            new DatabaseRestoreViewModel { Confirmation = false }.Show(View);
        }

        public System.Windows.Input.ICommand RestoreLicenseCommand { get; set; }
        private void OnRestoreLicense()
        {
            new LicenseViewModel(l =>
            {
                // The first callback checks the license against the version of the running entry
                // assembly. The second copies the demo flag from its argument, which also
                // refreshes the restore commands.
                l.VerifyVersion(Assembly.GetEntryAssembly().GetName().Version);
            }, l => { IsDemo = l.IsDemo; }).Show();
        }

        private void CheckLicense()
        {
            try
            {
                var l = new LicenseManager().Load();
                IsDemo = l.IsDemo;
            }
            catch
            {
                // Any exception while loading the license falls back to demo mode instead of
                // stopping the wizard.
                IsDemo = true;
            }
        }
    }
}
