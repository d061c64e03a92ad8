/*
 * Builds the window from XAML, owns it by the main window, and provides a handler that swallows
 * mouse-wheel input.
 */
#region

using System.Windows;
using System.Windows.Input;

#endregion

namespace Ellenia.Shelter.Gui.View.Config
{
    /// <summary>
    ///     Interaction logic for VaccinationSchemeUpdateView.xaml
    /// </summary>
    public partial class VaccinationSchemeUpdateView
    {
        public VaccinationSchemeUpdateView()
        {
            InitializeComponent();
            Owner = Application.Current.MainWindow;
        }

        private void ComboBox_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Marking the preview event handled stops later handlers on the route, including the
            // source control's own, from acting on the wheel turn.
            e.Handled = true;
        }
    }
}
