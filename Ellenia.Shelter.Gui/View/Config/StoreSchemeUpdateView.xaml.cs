/*
 * Loads the window's XAML layout and attaches it to the application's main window.
 */
#region

using System.Windows;

#endregion

namespace Ellenia.Shelter.Gui.View.Config
{
    /// <summary>
    ///     Interaction logic for StoreSchemeUpdateView.xaml
    /// </summary>
    public partial class StoreSchemeUpdateView
    {
        public StoreSchemeUpdateView()
        {
            InitializeComponent();
            // Ownership keeps this window in front of the main window.
            Owner = Application.Current.MainWindow;
        }
    }
}
