/*
 * Loads its XAML layout and attaches itself to the application's main window.
 */
#region

using System.Windows;

#endregion

namespace Ellenia.Shelter.Gui.View.Config
{
    /// <summary>
    ///     Interaction logic for CommuneUpdateView.xaml
    /// </summary>
    public partial class CommuneUpdateView
    {
        public CommuneUpdateView()
        {
            InitializeComponent();
            // An owned window closes when its owner closes.
            Owner = Application.Current.MainWindow;
        }
    }
}
