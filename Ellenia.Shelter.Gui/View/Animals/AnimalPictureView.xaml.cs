/*
 * Builds the window from its XAML, then attaches it to the main window as owner.
 */
using System.Windows;

namespace Ellenia.Shelter.Gui.View.Animals {
    public partial class AnimalPictureView {
        public AnimalPictureView() {
            InitializeComponent();
            Owner = Application.Current.MainWindow;
        }
    } // class
}
