/*
 * Loads its XAML layout and becomes owned by the application's main window.
 */
#region

using System.Windows;

#endregion

namespace Ellenia.Shelter.Gui.View.Config
{
    /// <summary>
    ///     Interaction logic for CategoryUpdateView.xaml
    /// </summary>
    public partial class CategoryUpdateView
    {
        public CategoryUpdateView()
        {
            InitializeComponent();
            // The main window must already have been shown before it can be an owner.
            Owner = Application.Current.MainWindow;
        }
    }
}
