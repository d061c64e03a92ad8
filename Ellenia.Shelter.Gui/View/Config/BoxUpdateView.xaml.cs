/*
 * Code-behind for a WPF window that loads its XAML content.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ellenia.Shelter.Gui.View.Config
{
    /// <summary>
    /// Interaction logic for BoxUpdateView.xaml
    /// </summary>
    public partial class BoxUpdateView : Window
    {
        public BoxUpdateView()
        {
            InitializeComponent();
            // The application's main window becomes the owner, so this window stays in front of
            // it.
            Owner = Application.Current.MainWindow;
        }
    }
}
