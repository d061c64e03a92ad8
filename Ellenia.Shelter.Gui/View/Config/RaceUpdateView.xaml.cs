/*
 * Creates the window from XAML and sets the main window as owner.
 */
#region

using System.Windows;

#endregion

namespace Ellenia.Shelter.Gui.View.Config
{
    /// <summary>
    ///     Interaction logic for RaceUpdateView.xaml
    /// </summary>
    public partial class RaceUpdateView
    {
        public RaceUpdateView()
        {
            InitializeComponent();
            // Keeps this window in front of its owner.
            Owner = Application.Current.MainWindow;
        }
    }
}
