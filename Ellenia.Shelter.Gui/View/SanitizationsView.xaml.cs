/*
 * Code-behind for the sanitization list view; its only logic marks wheel events on wired combo
 * boxes as handled, so scrolling over them leaves their selection unchanged.
 */
using Ellenia.Shelter.Gui.Model;
using System.Windows.Controls;
using System.Windows.Input;

namespace Ellenia.Shelter.Gui.View
{
    /// <summary>
    /// Interaction logic for SanitizationsView.xaml
    /// </summary>
    public partial class SanitizationsView : UserControl
    {
        public SanitizationsView()
        {
            InitializeComponent();
        }

        private void ComboBox_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {            
            e.Handled = true;
        }
    }
}
