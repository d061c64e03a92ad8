/*
 * Loads the window's XAML, sets the main window as owner, and disables wheel scrolling on combo
 * boxes.
 */
using System.Windows;
using System.Windows.Input;

namespace Ellenia.Shelter.Gui.View.Animals {
    public partial class AnimalDataView {
        public AnimalDataView() {
            InitializeComponent();
            Owner = Application.Current.MainWindow;
        }

        /// <summary>
        /// Marking the preview event handled stops the wheel from changing the selection.
        /// </summary>
        private void ComboBox_PreviewMouseWheel(object sender, MouseWheelEventArgs e) { e.Handled = true; }
    }
}
