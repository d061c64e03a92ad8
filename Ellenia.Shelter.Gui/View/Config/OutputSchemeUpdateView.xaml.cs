/*
 * Loads its XAML layout and becomes owned by the main window.
 */
#region

using System.Windows;

#endregion

namespace Ellenia.Shelter.Gui.View.Config
{
    /// <summary>
    ///     Interaction logic for OutputSchemeUpdateView.xaml
    /// </summary>
    public partial class OutputSchemeUpdateView
    {
        public OutputSchemeUpdateView()
        {
            InitializeComponent();
            // Ownership keeps the window above the main window and closes it with it.
            Owner = Application.Current.MainWindow;
        }
    }
}
