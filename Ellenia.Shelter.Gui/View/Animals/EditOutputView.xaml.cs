using System.Windows;

namespace Ellenia.Shelter.Gui.View.Animals {
    public partial class EditOutputView {
        public EditOutputView() {
            InitializeComponent();
            // An owned window stays in front of its owner and closes with it.
            Owner = Application.Current.MainWindow;
        }
    }
}
