/*
 * Creates the window from its XAML layout and assigns the main window as its owner.
 */
#region

using System.Windows;

#endregion

namespace Ellenia.Shelter.Gui.View.Config
{
    /// <summary>
    ///     Interaction logic for DictionaryUpdateView.xaml
    /// </summary>
    public partial class DictionaryUpdateView
    {
        public DictionaryUpdateView()
        {
            InitializeComponent();
            // Owned windows minimize and restore together with their owner.
            Owner = Application.Current.MainWindow;
        }
    }
}
