/*
 * Main window view model: it builds the menu commands, switches between the login screen and the
 * modules view, and keeps the current point's balance. All commands are created in the
 * constructor, and most CanExecute predicates test roles on Thread.CurrentPrincipal at query time,
 * so RefreshCommandState must run after every principal or visibility change. Login arrives
 * through StartupViewModel.UserLogged, which installs the principal, resets Global settings, sets
 * the module mode, swaps visibility and raises property changes. OnLogout reverses this with a
 * principal that keeps the company but has no name and an empty role list. Dialogs that may change
 * settings or the point are followed by Global.ResetSettings.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Security.Principal;
using System.Threading;
using System.Diagnostics;

using Microsoft.Win32;
using log4net;

using Ellenia.Core.Gui;
using Ellenia.Core.Gui.Model;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Gui.Model.Main;
using Ellenia.Core.Gui.Reports;
using Ellenia.Core.Service.Model.Reports;
using Ellenia.Core.Services.Model;
using Ellenia.Core.Services.Model.Config;

using Ellenia.Shelter.Services.Model;
using Ellenia.Core.Gui.FiscalPrinter;
using Ellenia.Shelter.Gui.Helpers;
using Ellenia.Shelter.Gui.Model.Main;
using Ellenia.Core.Gui.Barcode;
using MessageBox = Ellenia.Core.Gui.Model.Base.MessageBox;

namespace Ellenia.Shelter.Gui.Model
{
    public class MainWindowModel : ViewModel, IMainWindowModel
    {
        #region Private members

        /// <summary>
        /// Re-entry guard for OnEditor: set while the editor is being opened and cleared once Show
        /// returns.
        /// </summary>
        private bool _editFlag;

        #endregion

        public MainWindowModel()
        {
            // Set before StartupViewModel and ModulesViewModel are created below, so the value is
            // in place when they are constructed.
            GlobalCodes.GLOBAL_PREFIX = "sch";

            EditorCommand = new DelegateCommand(OnEditor);
            // Each CanExecute lambda reads Thread.CurrentPrincipal when it is queried, not here.
            // The gate therefore follows the logged-in user once RefreshCommandState re-raises
            // CanExecuteChanged.
            OtherTemplatesCommand = new DelegateCommand(OnOtherTemplates, () => Thread.CurrentPrincipal.IsInRole("614"));
            SystemCalculatorCommand = new DelegateCommand(OnSystemCalculator);
            HelpCommand = new DelegateCommand<string>(OnHelp);
            ActsCommand = new DelegateCommand<string>(OnActs);
            AboutCommand = new DelegateCommand(OnAbout);
            LicenceCommand = new DelegateCommand(OnLicence);
            SettingsCommand = new DelegateCommand(OnSettings, () => Thread.CurrentPrincipal.IsInRole("618"));

            // Executing this command does nothing; only its predicate matters. It is enabled when
            // either role gating FiscalPrinterCommand or BarcodeReaderCommand is held.
            DevicesCommand = new DelegateCommand(() => { }, () => Thread.CurrentPrincipal.IsInRole("623") || Thread.CurrentPrincipal.IsInRole("624"));
            FiscalPrinterCommand = new DelegateCommand(OnFiscalPrinter, () => Thread.CurrentPrincipal.IsInRole("623"));
            BarcodeReaderCommand = new DelegateCommand(OnBarcodeReader, () => Thread.CurrentPrincipal.IsInRole("624"));

            // Also an empty action, gated by the same role as the five database commands below, so
            // the group and its members are enabled together.
            DatabaseCommand = new DelegateCommand(() => { }, () => Thread.CurrentPrincipal.IsInRole("627"));
            BackupDatabaseCommand = new DelegateCommand(OnBackupDatabase, () => Thread.CurrentPrincipal.IsInRole("627"));
            RestoreDatabaseCommand = new DelegateCommand(OnRestoreDatabase, () => Thread.CurrentPrincipal.IsInRole("627"));
            CreateDatabaseCommand = new DelegateCommand(OnCreateDatabase, () => Thread.CurrentPrincipal.IsInRole("627"));
            RebuildDatabaseIndexesCommand = new DelegateCommand(OnRebuildDatabaseIndexes, () => Thread.CurrentPrincipal.IsInRole("627"));
            ArchiveDatabaseCommand = new DelegateCommand(OnArchiveDatabase, () => Thread.CurrentPrincipal.IsInRole("627"));

            UpgradeCommand = new DelegateCommand(OnUpgrade, () => Thread.CurrentPrincipal.IsInRole("630"));

            // Logout and password change share CanLogout, so both are enabled only while the
            // startup view is hidden, that is after a login.
            LogoutCommand = new DelegateCommand(OnLogout, CanLogout);
            ChangePwdCommand = new DelegateCommand(OnChangePwd, CanLogout);
            ChangePointCommand = new DelegateCommand(OnChangePoint, CanChangePoint);
            CloseCommand = new DelegateCommand(OnClose);

            // StartupViewModel gets a settings lookup by company id and a barcode reader
            // initializer. The UserLogged subscription is the only path by which a login reaches
            // this model.
            StartupViewModel = new StartupViewModel(GetCompanySettings, BarcodeReaderInitialize);
            StartupViewModel.UserLogged += StartupViewModel_UserLogged;

            RefreshCurrentBalance = new DelegateCommand(RefreshBalance);

            // The one ModulesViewModel instance is reused across logins; login and logout only
            // change its mode and IsVisible.
            ModulesViewModel = new ModulesViewModel(new Modules());
        }
     
        public ICommand EditorCommand { get; set; }

        private void OnEditor()
        {
            // A call made while the editor is still being opened returns here without opening a
            // second one.
            if (_editFlag)
            {
                return;
            }

            _editFlag = true;
         
            var viewer = new ReportViewer();

            viewer.NewFile().Show(false, true);

            _editFlag = false;
        }

        public ICommand OtherTemplatesCommand { get; set; }

        private void OnOtherTemplates()
        {
            try
            {
                // The dialog opens in the templates folder and lists only .docx files.
                var dialog = new OpenFileDialog { InitialDirectory = Folders.TemplatesPath, DefaultExt = ".docx", Filter = "Dokumenty Word(.docx)|*.docx" };

                var result = dialog.ShowDialog();

                // ShowDialog returns bool?, so comparing with true treats both cancel (false) and
                // null as no choice.
                if (result == true)
                {
                    var viewer = new ReportViewer();

                    // The chosen file opens with both flags false, whereas OnEditor shows a new
                    // file with (false, true).
                    viewer.Show(dialog.FileName, false, false);
                }
            }
            catch (Exception ex)
            {
                // Any failure from the dialog or the viewer is shown to the user instead of
                // propagating.
                MessageBox.ShowError("Błąd edycji szablonu", ex);
            }
        }

        #region System calculator
        public ICommand SystemCalculatorCommand { get; set; }

        private void OnSystemCalculator()
        {
            try
            {
                Process.Start("calc.exe");
            }
            catch (Exception e)
            {
                MessageBox.ShowError("Wystąpił błąd podczas uruchamiania programu", e);
            }
        }
        #endregion

        #region Help
        public ICommand HelpCommand { get; set; }

        private void OnHelp(string parameter)
        {
            try
            {
                // The parameter is a path relative to the application's base directory, appended
                // without a separator. For example "help.chm" becomes BaseDirectory + "help.chm",
                // which the shell then opens with its associated program.
                Process.Start(AppDomain.CurrentDomain.BaseDirectory + parameter);
            }
            catch (Exception e)
            {
                MessageBox.ShowError(Properties.Resources.APP_HELP_ERROR, e);
            }
        }

        #endregion

        #region Acts
        public ICommand ActsCommand { get; set; }

        private void OnActs(string parameter)
        {
            try
            {
                // The parameter goes to Process.Start unchanged, so an address opens in the
                // system's default handler.
                Process.Start(parameter);
            }
            catch (Exception e)
            {
                MessageBox.ShowError("Wystąpił błąd podczas otwierania strony internetowej", e);
            }
        }
        #endregion

        #region About
        public ICommand AboutCommand { get; set; }

        private void OnAbout()
        {
            // The cast selects the Action<Version> overload and passes no callback; OnUpgrade uses
            // the same dialog with a callback.
            new AboutViewModel().Show((Action<Version>)null);
        }
        #endregion

        #region Licence
        public ICommand LicenceCommand { get; set; }

        private void OnLicence()
        {
            // The callback receives the license from the dialog and hands it to
            // StartupViewModel.CheckLicence. It then raises change for the properties that read
            // License.Current or Global.Company, so bound views re-read them.
            var viewer = new LicenseViewModel(null, (license => 
            {
                StartupViewModel.CheckLicence(license);

                OnPropertyChanged(() => PosVisible);
                OnPropertyChanged(() => Shelter);
                OnPropertyChanged(() => IsCurrentShelter);
            }));

            viewer.Show();
        }

        #endregion
      
        #region Settings
        public ICommand SettingsCommand { get; set; }

        private void OnSettings()
        {
            var viewer = new TechnicalSettingsViewModel();

            viewer.Show();
        }
        #endregion

        #region Devices
        public ICommand DevicesCommand { get; set; }

        public ICommand FiscalPrinterCommand { get; set; }

        private void OnFiscalPrinter()
        {
            // The dialog edits printer settings for the current company. ResetSettings runs after
            // Show returns, so the next Global.Settings read picks up the changes.
            var viewer = new FiscalPrinterViewModel(Global.CompanyId);
            viewer.Show();

            Global.ResetSettings();
        }

        public ICommand BarcodeReaderCommand { get; set; }

        private void OnBarcodeReader()
        {
            // 403 is the id of the settings row that keeps the barcode reader's port.
            var viewer = new BarcodeReaderViewModel(Global.CompanyId, 403);
            // Same pattern as OnFiscalPrinter: settings are dropped after the dialog closes.
            viewer.Show();

            Global.ResetSettings();
        }
        #endregion

        #region Database
        public ICommand DatabaseCommand { get; set; }

        #region Backup
        public ICommand BackupDatabaseCommand { get; set; }

        private void OnBackupDatabase()
        {
            var viewer = new DatabaseBackupViewModel();

            viewer.Show();
        }
        #endregion

        #region Restore
        public ICommand RestoreDatabaseCommand { get; set; }

        private void OnRestoreDatabase()
        {
            var viewer = new DatabaseRestoreViewModel();

            viewer.Show();
        }
        #endregion

        #region Create
        public ICommand CreateDatabaseCommand { get; set; }

        private void OnCreateDatabase()
        {
            var viewer = new DatabaseCreateViewModel();

            viewer.Show();
        }
        #endregion

        #region Rebuild indexes
        public ICommand RebuildDatabaseIndexesCommand { get; set; }

        private void OnRebuildDatabaseIndexes()
        {
            var viewer = new DatabaseRebuildIndexesViewModel();

            viewer.Show();
        }
        #endregion

        #region Archive
        public ICommand ArchiveDatabaseCommand { get; set; }

        private void OnArchiveDatabase()
        {
            var viewer = new DatabaseArchiveViewModel();

            viewer.Show();
        }
        #endregion

        #endregion

        #region Upgrade
        public ICommand UpgradeCommand { get; set; }

        private void OnUpgrade()
        {
            // Reuses the about dialog, passing a callback that checks the given version against
            // the current license.
            new AboutViewModel().Show(x => License.Current.VerifyVersion(x));
        }
        #endregion

        #region ChangePoint
        public ICommand ChangePointCommand { get; set; }

        private void OnChangePoint()
        {
            var viewer = new ChangePointViewModel();

            // Nothing changes unless Show returns true.
            if (viewer.Show())
            {
                // Order matters here. The principal's point is set first, so ResetSettings reloads
                // for the new company. The notifications and RefreshBalance then read that
                // company, and the active module option is activated last, with the new point in
                // place.
                PrincipalHelper.Principal.SetPoint(viewer.Company);

                Global.ResetSettings();

                OnPropertyChanged(() => Shelter);
                OnPropertyChanged(() => IsCurrentShelter);

                RefreshBalance();

                ModulesViewModel.CurrentModule.CurrentOption.Model.Activate();
            }
        }

        private bool CanChangePoint()
        {
            return Thread.CurrentPrincipal.IsInRole("640");
        }
        #endregion

        #region Change Password
        public ICommand ChangePwdCommand { get; set; }

        private void OnChangePwd()
        {
            var viewer = new ChangePwdViewModel(false);

            // The dialog gets the current login name; the confirmation message appears only when
            // Show returns true.
            if (viewer.Show(PrincipalHelper.Identity.Name, null))
            {
                MessageBox.ShowMessage("Hasło zostało zmienione", false);
            }
        }
        #endregion

        #region Logout
        public ICommand LogoutCommand { get; set; }

        private void OnLogout()
        {
            // The fiscal printer is told the cashier is leaving when an identity exists. Its bool
            // result is ignored, so a printer failure does not stop the logout.
            var identity = PrincipalHelper.Identity;

            if (identity != null)
            {
                FiscalPrinterCashierLogout(identity.Name, identity.Company.Id.ToString());
            }

            // The reader is released before the principal is replaced.
            BarcodeReader.Release();

            var company = PrincipalHelper.Identity.Company;

            // The new principal keeps the company but has a null name and an empty role list.
            PrincipalHelper.SetPrincipal(new CompanyPrincipal(new CompanyIdentity(null, company), new string[] { }));

            ModulesViewModel.IsVisible = false;
            StartupViewModel.IsVisible = true;

            // Bound controls re-query every predicate against the new principal and the now
            // visible startup view.
            RefreshCommandState();
        }
        
        /// <summary>
        /// Returns true when no fiscal printer is configured or the logout call succeeded. Any
        /// exception gives false and is not rethrown.
        /// </summary>
        private bool FiscalPrinterCashierLogout(string loginName, string posId)
        {
            if (!Global.Settings.FiscalPrinter)
            {
                return true;
            }

            try
            {
                // The printer comes from the current settings and is initialized before
                // LogoutUser; using disposes it even if LogoutUser throws.
                using (var fiscalPrinter = FiscalPrinterManager.GetPrinter(Global.Settings))
                {
                    fiscalPrinter.Initialize();
                    fiscalPrinter.LogoutUser(loginName, posId, Global.Settings.FiscalPrinterLoginPrint);
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private bool CanLogout()
        {
            // True only while the login screen is hidden.
            return !StartupViewModel.IsVisible;
        }
        #endregion

        #region Close
        public ICommand CloseCommand { get; set; }

        private void OnClose()
        {
            Application.Current.Shutdown();
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Re-raises CanExecuteChanged on every command whose predicate depends on roles or on
        /// StartupViewModel.IsVisible. A new gated command must be added here too. Each property
        /// must still hold a DelegateCommand, because the as-cast otherwise yields null and the
        /// call throws.
        /// </summary>
        internal void RefreshCommandState()
        {
            (LogoutCommand as DelegateCommand).RaiseCanExecuteCommand();
            (ChangePwdCommand as DelegateCommand).RaiseCanExecuteCommand();
            (ChangePointCommand as DelegateCommand).RaiseCanExecuteCommand();

            (DevicesCommand as DelegateCommand).RaiseCanExecuteCommand();
            (FiscalPrinterCommand as DelegateCommand).RaiseCanExecuteCommand();
            (BarcodeReaderCommand as DelegateCommand).RaiseCanExecuteCommand();

            (SettingsCommand as DelegateCommand).RaiseCanExecuteCommand();

            (DatabaseCommand as DelegateCommand).RaiseCanExecuteCommand();
            (BackupDatabaseCommand as DelegateCommand).RaiseCanExecuteCommand();
            (RestoreDatabaseCommand as DelegateCommand).RaiseCanExecuteCommand();
            (CreateDatabaseCommand as DelegateCommand).RaiseCanExecuteCommand();
            (RebuildDatabaseIndexesCommand as DelegateCommand).RaiseCanExecuteCommand();
            (ArchiveDatabaseCommand as DelegateCommand).RaiseCanExecuteCommand();

            (UpgradeCommand as DelegateCommand).RaiseCanExecuteCommand();

            (OtherTemplatesCommand as DelegateCommand).RaiseCanExecuteCommand();
        }

        #endregion
        #region Private members

        /// <summary>
        /// Backing field of CurrentBalance; write through the property so change notification is
        /// raised.
        /// </summary>
        public decimal _currentBalance;
        #endregion

        public ICommand RefreshCurrentBalance { get; set; }

        #region Public members
        public StartupViewModel StartupViewModel { get; private set; }

        void StartupViewModel_UserLogged(object sender, UserLoggedArgs e)
        {
            // The principal is built from the login result's security context, company and
            // permission list. It must be set before the block below, which reads
            // PrincipalHelper.Identity.
            PrincipalHelper.SetPrincipal(new CompanyPrincipal(new CompanyIdentity(e.SecurityContext, e.Company), e.SecurityContext.Permissions));

            ActionExtensions.StartWithWaitCursor(() =>
            {
                // The settings cached for the company before login are dropped first, as the mode
                // below reads them.
                Global.ResetSettings();

                // The "<ellenia>" account switches the modules to emergency mode; every other
                // user gets standard mode.
                if (PrincipalHelper.Identity.Name == "<ellenia>")
                {
                    ModulesViewModel.SetEmergencyMode(Global.Settings.MinTabMode);
                }
                else
                {
                    ModulesViewModel.SetStandardMode(Global.Settings.MinTabMode);
                }

                // Visibility is swapped before RefreshCommandState, so CanLogout sees the hidden
                // startup view and enables logout and password change.
                StartupViewModel.IsVisible = false;
                ModulesViewModel.IsVisible = true;

                Global.ResetAll();

                RefreshCommandState();
                RefreshBalance();

                // These header properties are notified only here, at login, apart from the license
                // and point handlers.
                OnPropertyChanged(() => CurrentUser);
                OnPropertyChanged(() => Shelter);
                OnPropertyChanged(() => IsCurrentShelter);
                OnPropertyChanged(() => PosVisible);
            });
        }
        #endregion
        #region Properties

        public ModulesViewModel ModulesViewModel { get; private set; }

        /// <summary>
        /// For the current company the cached Global.Settings is returned. Any other id is fetched
        /// from the configuration service on every call: with current id 5, a request for 5 uses
        /// the cache and a request for 7 calls GetSettings(7).
        /// </summary>
        private Settings GetCompanySettings(int idCompany)
        {
            if (Global.CompanyId == idCompany)
            {
                return Global.Settings;
            }

            var service = ServiceLocator.GetService<IConfigurationService>();

            return service.GetSettings(idCompany);
        }

        #endregion
        #region Private members

        /// <summary>
        /// Handed to StartupViewModel as its initialization callback; it returns true without doing
        /// any work.
        /// </summary>
        private bool BarcodeReaderInitialize()
        {
            return true;
        }

        #endregion

        #region Public Members

        private bool _isBusy;

        public bool IsBusy
        {
            get
            {
                return _isBusy;
            }
            set
            {
                SetProperty(ref _isBusy, value, () => IsBusy);
            }
        }

        /// <summary>
        /// Exposes the same ModulesViewModel instance through its interface.
        /// </summary>
        public IModulesViewModel Modules
        {
            get
            {
                return ModulesViewModel;
            }
        }

        string _statusInfo;

        public string StatusInfo
        {
            get
            {
                return _statusInfo;
            }
            set
            {
                SetProperty(ref _statusInfo, value, () => StatusInfo);
            }
        }

        public void RefreshBalance()
        {
            // Reads the last recorded balance for Global.CompanyId and assigns it through the
            // property, so bound views update. It is called after login and after a point change.
            CurrentBalance = ServiceLocator.GetService<IEventsService>().GetLastBalance(Global.CompanyId);
        }

        public decimal CurrentBalance
        {
            get
            {
                return _currentBalance;
            }
            set
            {
                SetProperty(ref _currentBalance, value, () => CurrentBalance);
            }
        }

        public string CurrentUser
        {
            get
            {
                // Evaluated when read; change is raised only after login.
                return PrincipalHelper.Identity.Name;
            }
        }

        public Company Shelter
        {
            get
            {
                return Global.Company;
            }
        }

        public bool IsCurrentShelter
        {
            get
            {
                // True when the current company is the licensed one. For example, license Id 3
                // with Global.CompanyId 3 gives true, and with 4 gives false.
                return Global.CompanyId == License.Current.Id;
            }
        }

        public bool PosVisible
        {
            get
            {
                // Both must hold. License Id 3 with TotalCount 1 gives false, and the same id with
                // TotalCount 2 gives true.
                return License.Current.Id > 0 && Global.Company.TotalCount > 1;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Entry point for logout from outside the window; it does exactly what LogoutCommand does.
        /// </summary>
        public void LogoutUser()
        {
            OnLogout();
        }

        public static IMainWindowModel Current
        {
            get
            {
                // Found through the main window's DataContext; the as-cast gives null if that
                // context is some other type.
                return Application.Current.MainWindow.DataContext as MainWindowModel;
            }
        }

        /// <summary>
        /// Returns false only when configuration is required and the configurator is cancelled.
        /// After a completed configuration, it installs a principal for the licensed company with
        /// an empty role list.
        /// </summary>
        public bool OnStartup()
        {
            var service = ServiceLocator.GetService<IConfigurationService>();

            if (service.ConfigurationRequired())
            {
                var dialog = new ConfiguratorViewModel();

                if (!dialog.Show())
                {
                    return false;
                }

                var com = service.GetCompany(License.Current.Id, false);

                PrincipalHelper.SetPrincipal(new CompanyPrincipal(new CompanyIdentity(null, com), new string[] { }));
            }

            return true;
        }

        #endregion
    }
}
