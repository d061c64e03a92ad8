/*
 * Creates the window from its XAML and makes the main window its owner.
 */
#region

using System.Windows;

#endregion

namespace Ellenia.Shelter.Gui.View.Config
{
    /// <summary>
    ///     Interaction logic for InspectionSchemeUpdateView.xaml
    /// </summary>
    public partial class InspectionSchemeUpdateView
    {
        public InspectionSchemeUpdateView()
        {
            InitializeComponent();
            // An owned window stays in front of its owner and closes with it.
            Owner = Application.Current.MainWindow;
        }
    }
}
