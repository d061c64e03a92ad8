/*
 * Builds the window from its XAML layout, then attaches it to the application's main window.
 */
#region

using System.Windows;

#endregion

namespace Ellenia.Shelter.Gui.View.Config
{
    /// <summary>
    ///     Interaction logic for NotificationSchemeUpdateView.xaml
    /// </summary>
    public partial class NotificationSchemeUpdateView
    {
        public NotificationSchemeUpdateView()
        {
            InitializeComponent();
            // The owner must already have been shown, or assignment fails.
            Owner = Application.Current.MainWindow;
        }
    }
}
