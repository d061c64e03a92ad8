/*
 * Window that shows camera frames for its view model; frames can be pushed from any thread and
 * read back for encoding.
 */
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Ellenia.Core.Gui.Camera
{
    /// <summary>
    /// Interaction logic for CameraView.xaml
    /// </summary>
    public partial class CameraView : Window
    {
        public CameraView()
        {
            InitializeComponent();
            Owner = Application.Current.MainWindow;
        }

        internal void SetImage(BitmapImage bi)
        {
            // Queued on the window's dispatcher because frames arrive from the capture device's
            // callback.
            Dispatcher.BeginInvoke(new ThreadStart(() => image1.Source = bi));
        }

        internal BitmapImage GetImage() => image1.Source as BitmapImage;
    }
}
