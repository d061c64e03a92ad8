/*
 * Builds the window from its XAML, then makes the application's main window its owner.
 */
#region

using System.Windows;

#endregion

namespace Ellenia.Shelter.Gui.View.Config
{
    /// <summary>
    ///     Interaction logic for CureSchemeUpdateView.xaml
    /// </summary>
    public partial class CureSchemeUpdateView
    {
        public CureSchemeUpdateView()
        {
            InitializeComponent();
            // Keeps the window in front of the main window.
            Owner = Application.Current.MainWindow;
        }
    }
}
