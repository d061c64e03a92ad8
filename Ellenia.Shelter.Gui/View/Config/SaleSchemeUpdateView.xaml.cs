/*
 * Builds the window from its XAML, then makes the application's main window its owner.
 */
#region

using System.Windows;

#endregion

namespace Ellenia.Shelter.Gui.View.Config
{
    /// <summary>
    ///     Interaction logic for SaleSchemeUpdateView.xaml
    /// </summary>
    public partial class SaleSchemeUpdateView
    {
        public SaleSchemeUpdateView()
        {
            InitializeComponent();
            // Owned windows minimize and close together with their owner.
            Owner = Application.Current.MainWindow;
        }
    }
}
