/*
 * Builds the window from its XAML and makes the main window its owner.
 */
using System.Windows;

namespace Ellenia.Shelter.Gui.View.Animals {
    public partial class EditNotificationView {
        public EditNotificationView() {
            InitializeComponent();
            Owner = Application.Current.MainWindow;
        }
    }
}
