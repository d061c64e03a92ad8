/*
 * Creates the window from its XAML and sets the main window as owner.
 */
#region

using System.Windows;

#endregion

namespace Ellenia.Shelter.Gui.View.Config
{
    /// <summary>
    ///     Interaction logic for VaccineUpdateView.xaml
    /// </summary>
    public partial class VaccineUpdateView
    {
        public VaccineUpdateView()
        {
            InitializeComponent();
            // An owned window closes when its owner closes.
            Owner = Application.Current.MainWindow;
        }
    }
}
