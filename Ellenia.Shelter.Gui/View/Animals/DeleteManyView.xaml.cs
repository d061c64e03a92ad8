/*
 * Window with a progress bar and a status line, which SetProgress updates by marshalling each
 * change onto the UI thread.
 */
#region

using System;
using System.Windows;
using System.Windows.Threading;

#endregion

namespace Ellenia.Shelter.Gui.View.Animals
{
    /// <summary>
    ///     Interaction logic for DeleteManyView.xaml
    /// </summary>
    public partial class DeleteManyView
    {
        public DeleteManyView()
        {
            InitializeComponent();
            Owner = Application.Current.MainWindow;
        }

        public void SetProgress(int? current, string text = null)
        {
            // Invoke blocks until the bar is set. A null current shows as 0. Background priority
            // lets queued rendering run first.
            progressBar.Dispatcher.Invoke(DispatcherPriority.Background,
                new Action(() => progressBar.Value = current.GetValueOrDefault()));
            // Passing no text empties the status line.
            progressInfo.Dispatcher.Invoke(DispatcherPriority.Background,
                new Action(() => progressInfo.Text = text));
        }
    }
}
