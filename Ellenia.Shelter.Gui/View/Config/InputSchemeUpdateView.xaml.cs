/*
 * Loads the window's XAML layout and sets the application's main window as owner.
 */
#region

using System.Windows;

#endregion

namespace Ellenia.Shelter.Gui.View.Config
{
    /// <summary>
    ///     Interaction logic for InputSchemeUpdateView.xaml
    /// </summary>
    public partial class InputSchemeUpdateView
    {
        public InputSchemeUpdateView()
        {
            InitializeComponent();
            // Ownership keeps this window above the main window.
            Owner = Application.Current.MainWindow;
        }
    }
}
