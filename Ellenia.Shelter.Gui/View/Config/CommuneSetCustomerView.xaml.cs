/*
 * Creates the window from its XAML and sets the application's main window as its owner.
 */
#region

using System.Windows;

#endregion

namespace Ellenia.Shelter.Gui.View.Config
{
    /// <summary>
    ///     Interaction logic for CommuneSetCustomerView.xaml
    /// </summary>
    public partial class CommuneSetCustomerView
    {
        public CommuneSetCustomerView()
        {
            InitializeComponent();
            // Ownership keeps this window in front of the main window.
            Owner = Application.Current.MainWindow;
        }
    }
}
