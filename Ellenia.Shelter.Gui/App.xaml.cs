/*
 * Starts the WPF application: it configures logging, makes sure only one copy runs, applies the
 * configured culture, then runs a splash screen through ordered startup steps before showing the
 * main window. The startup steps share local state (the maintenance service and whether the
 * database existed) through closures, so each step relies on the ones before it. These steps set
 * up remoting and the Autofac service locator, back up existing data, check the license, check for
 * updates and the database, and set the company principal. A named system mutex held in a field
 * stops a second copy from running, and Dispose releases its handle. Unhandled UI exceptions show
 * an error box, then restart the application or run a downloaded update and shut down.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Threading;
using Autofac;
using Ellenia.Core.Gui;
using Ellenia.Core.Gui.Helpers;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Gui.Model;
using Ellenia.Core.Services.Model;
using Ellenia.Core.Services.Model.Config;
using Ellenia.Shelter.Gui.Helpers;
using Ellenia.Shelter.Gui.Properties;
using log4net;
using System.IO;
using System.Configuration;
using System.Globalization;
using Ellenia.Shelter.Services.Model;

namespace Ellenia.Shelter.Gui
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : IDisposable
    {
        private ILog _logger;
        /// <summary>
        /// Created once at startup and kept for the process lifetime, so other instances see the
        /// name as taken.
        /// </summary>
        private Mutex _mutex;

        /// <summary>
        /// True only when a database already existed at startup and the data backup threw; a failed
        /// backup is recorded here instead of stopping startup.
        /// </summary>
        public static bool BackupError { get; private set; }

        public App()
        {
        }
                
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            log4net.Config.XmlConfigurator.Configure();
            // Assigned before any other step because the instance check and the catch block below
            // both log through it.
            _logger = LogManager.GetLogger("Core.Gui");
            var currentVersion = Assembly.GetEntryAssembly().GetName().Version;

            _logger.Info(string.Format("Application startup (version: {0})", currentVersion));
            _logger.Warn(e.Args.FirstOrDefault());

            //Sprawdzenie czy uruchomione jest więcej od nas na tej maszynie
            if (!WaitForAnotherInstance())
            {
                _logger.Error("Another instance is running");

                // The return is needed: without it the rest of startup would run even though
                // shutdown was requested.
                Current.Shutdown();
                return;
            }
            // Adds the Libs subfolder to assembly probing before the container modules and
            // services are loaded.
            AppDomain.CurrentDomain.AppendPrivatePath("Libs");

            var langCode = ConfigurationManager.AppSettings["Language"];
            if (!string.IsNullOrEmpty(langCode))
            {
                // A value such as "pl-PL" sets both formatting and UI-resource culture for this
                // thread; an unrecognised code makes the CultureInfo constructor throw, before the
                // try block below.
                Thread.CurrentThread.CurrentCulture = new CultureInfo(langCode);
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(langCode);
            }

            // Makes WPF elements format bound values with the culture chosen above rather than the
            // default en-US language, so this must run after the culture is set.
            FrameworkElement.LanguageProperty.OverrideMetadata(
                typeof(FrameworkElement),
                new FrameworkPropertyMetadata(
                    XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag)));
            var remotingConfig = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;

            try
            {
                // Both locals are filled by the first splash step and read by later steps through
                // their closures.
                var databaseExists = false; 
                IMaintenanceService maintenanceService = null;
                // The steps run in the order they are added: configuration must create
                // maintenanceService before any later step uses it, the backup runs only if Start
                // reported an existing database, and the database check and company step need
                // License.Current set by the license step.
                var helper = new SplashScreenViewModel("/Shelter.Gui;component/View/Images/splash.png",
                                                       new Thickness(80, 0, 60, 55),
                                                       Gui.Properties.Resources.APP_SPLASH_RUNNING)
                    .AddStep(() =>
                        {
                            // Passing false skips the security check and loads the remoting setup
                            // from the application's own config file.
                            RemotingConfiguration.Configure(remotingConfig, false);
                            var builder = new ContainerBuilder();
                            builder.RegisterModule(new Core.Gui.Container());
                            builder.RegisterModule(new Container());

                            // From here on, services are resolved through the static locator,
                            // including inside the exception handler further down.
                            Core.Services.Model.ServiceLocator.Start(builder.Build());
                            maintenanceService = Core.Services.Model.ServiceLocator.GetService<IMaintenanceService>();
                            databaseExists = maintenanceService.Start(currentVersion);
                        }, Gui.Properties.Resources.APP_SPLASH_CONFIGURATION)
                    .AddStep(() => BackupError = databaseExists && !DoAction(() => maintenanceService.BackupData(false, Folders.BackupsPath, Folders.DefaultBackupsPath)), Gui.Properties.Resources.APP_SPLASH_BACKUP)
                    .AddStep(() =>
                    {
                        // Uses the first command-line argument ending in ".ellenia" as the license
                        // file, or null when there is none.
                        var licenseFile = new LicenseManager().CheckLicense(e.Args.FirstOrDefault(x => x.EndsWith(".ellenia")));
                        License.Current = licenseFile;
                        License.Current.VerifyVersion(Assembly.GetEntryAssembly().GetName().Version);
                    }, Gui.Properties.Resources.APP_SPLASH_LICENSE)
                    .AddStep(() =>
                                 {
                                     Update.Current = maintenanceService.StartupCheckUpdates(currentVersion, License.Current);

                                     // The null-conditional plus ?? false skips this block both
                                     // when no update was found and when the update is optional.
                                     if (Update.Current?.IsRequired ?? false)
                                     {
                                         var update = maintenanceService.GetUpdate(Update.Current);
                                         if (update == null)
                                         {
                                             throw new Exception("Niezgodność wersji. Wymagane jest zainstalowanie wersji " + Update.Current.Version);
                                         }

                                         // Builds the path as the temp folder, a backslash and the
                                         // update's file name, for example a temp folder plus
                                         // "setup.exe".
                                         var path = string.Format(@"{0}\{1}",
                                                                  Path.GetTempPath(),
                                                                  Update.Current.FileName);

                                         File.WriteAllBytes(path, update);

                                         // Ends the startup steps by throwing, with the saved
                                         // installer path attached to the exception.
                                         throw new UpdateRequiredException("Update required", path);
                                     }
                                 }, Gui.Properties.Resources.APP_SPLASH_UPDATES)
                    .AddStep(() =>
                             License.Current.DatabaseCreated = maintenanceService.CheckDatabase(currentVersion, License.Current.IsDemo),
                                    Gui.Properties.Resources.APP_SPLASH_DATABASE)
                    .AddStep(() =>
                                    {
                                        // After the database step has set DatabaseCreated, this
                                        // looks up the company for the license id and makes it the
                                        // thread principal, before the starting actions run.
                                        var company = maintenanceService.GetCompany(License.Current.Id);
                                        PrincipalHelper.SetPrincipal(new CompanyPrincipal(new CompanyIdentity(null, company)));
                                        maintenanceService.StartingActions(Model.Global.CompanyId);
                                    },
                             Gui.Properties.Resources.APP_SPLASH_ENDING);

                helper.Start(Gui.Properties.Resources.APP_SPLASH_START, null, view =>
                        {
                            var window = new MainWindow();
                            // If OnStartup returns false, no window is shown and the application
                            // shuts down instead.
                            if (window.OnStartup())
                            {
                                // The splash view closes only once the main window has loaded, so
                                // there is no gap between the two windows.
                                window.Loaded += (s, args) => view.Close();
                                Current.MainWindow = window;
                                window.Show();
                            }
                            else
                            {
                                if (Current != null)
                                {
                                    Current.Shutdown();
                                }
                            }
                        },
                        (ex) =>
                            {
                                // The service is still null if the configuration step failed
                                // before assigning it, hence the null-conditional; the application
                                // then relaunches its own executable and exits.
                                maintenanceService?.RepairDatabaseConnection();
                                // ApplicationBase plus ApplicationName gives the full path of the
                                // running executable.
                                Process.Start(AppDomain.CurrentDomain.SetupInformation.ApplicationBase + AppDomain.CurrentDomain.SetupInformation.ApplicationName);
                                Shutdown();
                            });
            }
            catch (Exception ex)
            {
                _logger.Fatal("Error starting application", ex);
                Shutdown();
            }
        }

        /// <summary>
        /// Turns any exception thrown by the action into a false result, so a failed backup sets
        /// BackupError instead of stopping startup.
        /// </summary>
        private bool DoAction(Action action)
        {
            try
            {
                action.Invoke();
                return true;
            }
            catch
            {
                return false;
            }
        }

        private void Application_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            // The work runs on a pool thread that waits 500 ms and then hands back to the UI
            // thread through BeginInvoke, so this handler returns at once.
            new Task(() =>
                     {
                         Thread.Sleep(500);
                         e.Dispatcher.BeginInvoke((Action)delegate
                                                          {
                                                              var exePath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase +
                                                                            AppDomain.CurrentDomain.SetupInformation.ApplicationName;
                                                              // By default the process relaunches itself with no
                                                              // arguments; the update action below can replace
                                                              // both values.
                                                              string args = null;
                                                              // An update action is offered in the error box only
                                                              // when an update was found at startup.
                                                              var action = Update.Current != null
                                                                               ? new MessageBoxAction
                                                                                       {
                                                                                           Title = Gui.Properties.Resources.APP_RUN_UPDATE,
                                                                                           Icon = "updates_small.png",
                                                                                           Action = (() =>
                                                                                                         {

                                                                                                             var path = string.Format(@"{0}\{1}",
                                                                                                                        Path.GetTempPath(),
                                                                                                                        Update.Current.FileName);
                                                                                                             // The closure changes exePath and args, so if this
                                                                                                             // action runs before Process.Start below, the
                                                                                                             // downloaded installer is started with /SILENT
                                                                                                             // instead of the application.
                                                                                                             exePath = path;
                                                                                                             args = "/SILENT";
                                                                                                             var service = ServiceLocator.GetService<IMaintenanceService>();
                                                                                                             
                                                                                                             // FileMode.Create overwrites any installer left in
                                                                                                             // the temp folder by an earlier run.
                                                                                                             using (var fileStream = new FileStream(path, FileMode.Create, FileAccess.ReadWrite))
                                                                                                             {
                                                                                                                 using (var writer = new BinaryWriter(fileStream))
                                                                                                                 {
                                                                                                                     var data = service.GetUpdate(Update.Current);
                                                                                                                     writer.Write(data);
                                                                                                                 }
                                                                                                             }
                                                                                                         })
                                                                                       }
                                                                               : null;

                                                              Core.Gui.Model.Base.MessageBox.ShowError(Gui.Properties.Resources.APP_ERROR, e.Exception, MainWindow, action);

                                                              
                                                              // Starts either a new copy of the application or the
                                                              // installer, depending on the action above, before
                                                              // this instance shuts down.
                                                              Process.Start(new ProcessStartInfo { FileName = exePath, Arguments = args });

                                                              Shutdown();
                                                          });
                     }).Start();
            // Marking the exception handled stops WPF from ending the process, so the delayed
            // handler above can still run.
            e.Handled = true;
        }
        
        /// <summary>
        /// Wait for another instance up to 20 sec
        /// </summary>
        /// <returns>Returns true, if another instance is not running, otherwise false - it means that any instance is running</returns>
        private bool WaitForAnotherInstance()
        {
            //zabezpieczenie - czasami bezsensownie blokuje - to powoduje chwilowe zaleganie na 1 sek
            Thread.Sleep(1000);

            bool isFirstInstance;
            // Taking ownership at creation tells whether this process created the named mutex; if
            // it did not, it does not own it yet.
            _mutex = new Mutex(true, "SHELTER_NET_INSTANCE", out isFirstInstance);

            if (isFirstInstance)
            {
                return true;
            }

            //alternatywny sposób na wykrycie instancji

            try
            {//Próba zablokowania mutexa - na 20 sek

                // Blocks for up to 20 000 ms (20 s) waiting for the other instance to release the
                // mutex; returns false on timeout, and startup then logs and shuts down.
                return _mutex.WaitOne(20000);
            }
            catch (AbandonedMutexException)
            {
                // An abandoned mutex means its owner ended without releasing it; the wait still
                // takes ownership, so startup goes on.
                return true;
            }
        }

        public void Dispose()
        {
            // Only releases the handle; a null check covers the case where startup never reached
            // mutex creation.
            if (_mutex != null)
                _mutex.Dispose();
        }

    }
}
