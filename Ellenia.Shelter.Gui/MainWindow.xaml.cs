/*
 * Main-window code-behind that applies and saves the color theme and handles window lifecycle
 * events. The constructor reads the ColorTheme setting for the global company, loads that theme,
 * then sets a MainWindowModel as data context, which later handlers cast back to. Each theme
 * button overwrites the shared setting's value, reapplies it and saves it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Ellenia.Shelter.Services.Model;
using Ellenia.Core.Services.Model;

namespace Ellenia.Shelter.Gui
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        IConfigurationService _configurationService;
        /// <summary>
        /// Kept for the window's lifetime so every button handler changes and saves the same
        /// setting instance read at construction.
        /// </summary>
        Core.Services.Model.Setting _colorTheme;

        public MainWindow()
        {
            InitializeComponent();

            _configurationService = ServiceLocator.GetService<IConfigurationService>();
            _colorTheme = _configurationService.GetSetting(SettingName.ColorTheme, Model.Global.CompanyId);
            LoadTheme(_colorTheme.Value);
            base.DataContext = new Model.MainWindowModel();
        }

        #region OnStartup()

        /// <summary>
        /// The cast assumes the DataContext is still the MainWindowModel set in the constructor.
        /// </summary>
        public bool OnStartup()
        {
            return (this.DataContext as Model.MainWindowModel).OnStartup();
        }

        #endregion
        #region ButtonGray-Blue-Green_Click(object sender, RoutedEventArgs e)

        private void ButtonGray_Click(object sender, RoutedEventArgs e)
        {
            _colorTheme.Value = "BureauBlack";
            LoadTheme(_colorTheme.Value);
            _configurationService.UpdateSetting(_colorTheme, 0, null);
        }
        private void ButtonBlue_Click(object sender, RoutedEventArgs e)
        {
            _colorTheme.Value = "BureauBlue";
            LoadTheme(_colorTheme.Value);
            _configurationService.UpdateSetting(_colorTheme, 0, null);
        }
        private void ButtonGreen_Click(object sender, RoutedEventArgs e)
        {
            _colorTheme.Value = "BureauWhite";
            LoadTheme(_colorTheme.Value);
            _configurationService.UpdateSetting(_colorTheme, 0, null);
        }

        #endregion

        private void LoadTheme(string theme)
        {
            // Loads Themes/{theme}/Theme.xaml from the Core.Gui assembly, so a name such as
            // BureauBlue must match a folder there.
            ResourceDictionary dict = Application.LoadComponent(new Uri(string.Format("/Core.Gui;component/Themes/{0}/Theme.xaml", theme), UriKind.Relative)) as ResourceDictionary;
            // Slot 0 of the merged dictionaries must already hold the current theme; with none
            // present, RemoveAt throws. Reinserting at 0 keeps later dictionaries overriding the
            // theme.
            Application.Current.Resources.MergedDictionaries.RemoveAt(0);
            Application.Current.Resources.MergedDictionaries.Insert(0, dict);
        }
        private void RibbonWindow_Loaded(object sender, RoutedEventArgs e)
        {
            if (Ellenia.Shelter.Gui.App.BackupError)
            {
                Core.Gui.Model.Base.MessageBox.ShowMessage("Wystąpił błąd podczas tworzenia kopii baz danych. Możesz kontynuować pracę, ale zaleca się usunięcie problemów z tworzeniem kopii danych.", true);
            }
            // Puts keyboard focus in the startup view's password box once the window has loaded.
            startupView.passwordTextBox1.Focus();
        }
        private void RibbonWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Confirmation is asked only when QuestionBeforeExit is on; declining sets Cancel,
            // which keeps the window open.
            if (Model.Global.Settings.QuestionBeforeExit && !Core.Gui.Model.Base.MessageBox.ShowQuestion("Czy na pewno chcesz zamknąć program?"))
            {
                e.Cancel = true;
                return;
            }
        }
        /// <summary>
        /// Refreshes command availability each time the menu opens.
        /// </summary>
        private void RibbonApplicationMenu_DropDownOpened(object sender, EventArgs e)
        {
            (this.DataContext as Model.MainWindowModel).RefreshCommandState();
        }
    }
}
