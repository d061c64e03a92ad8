/*
 * Builds the window from XAML, then ties it to the application's main window.
 */
#region

using System.Windows;

#endregion

namespace Ellenia.Shelter.Gui.View.Config
{
    /// <summary>
    ///     Interaction logic for InputOutputTypeUpdateView.xaml
    /// </summary>
    public partial class InputOutputTypeUpdateView
    {
        public InputOutputTypeUpdateView()
        {
            InitializeComponent();
            // The owner is read through the application, so construction belongs on the UI thread.
            Owner = Application.Current.MainWindow;
        }
    }
}
