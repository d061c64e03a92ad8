/*
 * Loads this window's XAML, makes the main window its owner, and stops combo boxes from reacting
 * to the mouse wheel.
 */
using System.Windows;
using System.Windows.Input;

namespace Ellenia.Shelter.Gui.View.Animals {
    public partial class AddInputView {
        public AddInputView() {
            InitializeComponent();
            Owner = Application.Current.MainWindow;
        }

        /// <summary>
        /// Marking the preview event handled keeps the wheel from changing the combo box selection.
        /// </summary>
        private void ComboBox_PreviewMouseWheel(object sender, MouseWheelEventArgs e) { e.Handled = true; }
    } // class
}
