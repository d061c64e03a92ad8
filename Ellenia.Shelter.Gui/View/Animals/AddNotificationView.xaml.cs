/*
 * Builds the window from its XAML, then hands ownership to the main window.
 */
#region

using System.Windows;

#endregion

namespace Ellenia.Shelter.Gui.View.Animals
{
    /// <summary>
    ///     Interaction logic for AddNotificationView.xaml
    /// </summary>
    public partial class AddNotificationView
    {
        public AddNotificationView()
        {
            InitializeComponent();
            // Owned windows stay above their owner and close along with it.
            Owner = Application.Current.MainWindow;
        }
    }
}
