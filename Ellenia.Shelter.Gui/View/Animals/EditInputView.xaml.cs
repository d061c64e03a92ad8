using System.Windows;

namespace Ellenia.Shelter.Gui.View.Animals {
    /// <summary>
    /// Interaction logic for EditInputView.xaml
    /// </summary>
    public partial class EditInputView {
        public EditInputView() {
            InitializeComponent();
            // Owner set after InitializeComponent ties this dialog to the main window so it stays
            // on top.
            Owner = Application.Current.MainWindow;
        }
    }
}
