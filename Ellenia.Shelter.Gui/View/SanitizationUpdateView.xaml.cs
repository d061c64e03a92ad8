/*
 * Code-behind for the sanitization edit window: it makes the main window its owner and swallows
 * mouse-wheel events on combo boxes wired to the handler.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Ellenia.Shelter.Gui.Model;
using Ellenia.Shelter.Services.Model;

namespace Ellenia.Shelter.Gui.View
{
    /// <summary>
    /// Interaction logic for SanitizationUpdateView.xaml
    /// </summary>
    public partial class SanitizationUpdateView : Window
    {
        public SanitizationUpdateView()
        {
            InitializeComponent();
            // In WPF an owned window stays above its owner and minimizes with it.
            Owner = App.Current.MainWindow;            
        }

        /// <summary>
        /// Handling the preview event keeps the wheel from changing the selection.
        /// </summary>
        private void ComboBox_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            e.Handled = true;
        }
    }
}
