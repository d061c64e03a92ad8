using System.Windows;

namespace Ellenia.Shelter.Gui.View.Animals
{
    /// <summary>
    /// Interaction logic for EditInputView.xaml
    /// </summary>
    public partial class EditInputView
    {
        /// <summary>
        /// Code-behind only loads the XAML; all behaviour lives in EditInputViewModel.
        /// </summary>
        public EditInputView()
        {
            InitializeComponent();
        }
    }
}
