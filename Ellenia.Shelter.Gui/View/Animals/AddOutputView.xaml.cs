/*
 * Builds the window from its XAML and makes the main window its owner.
 */
using System.Windows;

namespace Ellenia.Shelter.Gui.View.Animals {
    public partial class AddOutputView {
        public AddOutputView() {
            InitializeComponent();
            // An owned window stays in front of its owner and closes with it.
            Owner = Application.Current.MainWindow;
        }
    } // class
}
