/*
 * Runs a webcam dialog: OnInitialize lists DirectShow video inputs and selects the first, and each
 * set of SelectedDevice stops the old device and starts the chosen one. Every frame is copied into
 * a frozen WPF bitmap and pushed to the window. Capture stops the device and stores the shown
 * frame as JPEG bytes in Data. Loading a file, or capturing without a running device, leaves Data
 * null. Both paths close the window with a true result.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Ellenia.Core.Gui.Model.Base;
using AForge.Video;
using AForge.Video.DirectShow;
using System.Drawing.Imaging;

namespace Ellenia.Core.Gui.Camera
{
    public class CameraViewModel : DialogModel
    {
        public CameraViewModel() : base(new CameraView())
        {
            // The commands must exist before SelectedDevice is set below, because its setter
            // raises their CanExecute changes.
            CaptureCommand = new DelegateCommand(OnCapture, () => Capturing);
            LoadFileCommand = new DelegateCommand(OnLoadFile);
            SettingCommand = new DelegateCommand(OnSettings, () => Capturing);
            // -1 means no device, so the setter opens nothing and only refreshes Status and the
            // command states.
            SelectedDevice = -1;
        }

        protected override void OnInitialize()
        {
            CaptureDevices = new FilterInfoCollection(FilterCategory.VideoInputDevice);
            if (CaptureDevices.Count > 0)
                SelectedDevice = 0;
            base.OnInitialize();
        }

        protected override void OnClosed()
        {
            if (Capturing)
                DeviceInstance.Stop();
            base.OnClosed();
        }

        public bool Capturing => DeviceInstance?.IsRunning ?? false;

        public DelegateCommand SettingCommand { get; set; }
        private void OnSettings()
        {
            DeviceInstance.DisplayPropertyPage(new IntPtr(0));
        }

        public DelegateCommand LoadFileCommand { get; set; }
        private void OnLoadFile()
        {
            Data = null;

            View.DialogResult = true;
            View.Close();
        }

        public DelegateCommand CaptureCommand { get; set; }
        private void OnCapture()
        {
            // Before the first frame is shown there is nothing to encode, so the press waits for one.
            if (Capturing && ((CameraView)View).GetImage() == null)
                return;

            if (Capturing)
            {
                // Stopping first halts new frames before the shown one is read.
                DeviceInstance.Stop();

                using (var m = new MemoryStream())
                {
                    JpegBitmapEncoder encoder = new JpegBitmapEncoder();
                    // Encodes the last frame shown.
                    encoder.Frames.Add(BitmapFrame.Create(((CameraView)View).GetImage()));
                    encoder.Save(m);
                    Data = m.ToArray();
                }
            }
            else
                Data = null;

            View.DialogResult = true;
            View.Close();
        }

        private VideoCaptureDevice DeviceInstance { get; set; }
        public FilterInfoCollection CaptureDevices { get; set; }

        private int _selectedDevice;
        public int SelectedDevice
        {
            get => _selectedDevice;
            set
            {
                SetProperty(ref _selectedDevice, value, () => SelectedDevice);
                // Runs on every set, even when the index is unchanged, so the same device is
                // stopped and started again.
                OnDeviceChanged();
            }
        }

        /// <summary>
        /// Null while capturing, one message when a device is selected but not yet running, another
        /// when none is selected (-1).
        /// </summary>
        public string Status => (SelectedDevice >= 0) ? (Capturing ? null : "łączenie...") : "Nie połączono z kamerką";

        private void OnDeviceChanged()
        {
            OnPropertyChanged(() => Status);

            if (DeviceInstance?.IsRunning ?? false)
                DeviceInstance.Stop();

            // An index beyond the list leaves the old, stopped instance in place, so Capturing
            // reads false.
            if (SelectedDevice >= 0 && CaptureDevices?.Count > SelectedDevice)
            {
                DeviceInstance = new VideoCaptureDevice(CaptureDevices[SelectedDevice].MonikerString);
                DeviceInstance.VideoResolution = GetVideoResolution();

                DeviceInstance.NewFrame += new NewFrameEventHandler(DeviceInstance_NewFrame);

                DeviceInstance.Start();
            }

            OnPropertyChanged(() => Capturing);
            OnPropertyChanged(() => Status);

            CaptureCommand.RaiseCanExecuteCommand();
            SettingCommand.RaiseCanExecuteCommand();
        }

        public byte[] Data { get; private set; }

        private void DeviceInstance_NewFrame(object sender, NewFrameEventArgs eventArgs)
        {
            // Cloned so the copy is owned here and can be disposed once saved to the stream.
            var bi = (System.Drawing.Bitmap)eventArgs.Frame.Clone();
            
            var ms = new MemoryStream();
            bi.Save(ms, ImageFormat.Bmp);
            bi.Dispose();
            ms.Seek(0, SeekOrigin.Begin);

            var bitmap = new BitmapImage();
            bitmap.BeginInit();
            bitmap.StreamSource = ms;
            bitmap.EndInit();
            // Frozen because it is built on the capture thread and then used on the window's
            // thread.
            bitmap.Freeze();

            (View as CameraView).SetImage(bitmap);
        }

        private VideoCapabilities GetVideoResolution()
        {
            var preferredFrameSize = new System.Drawing.Size(640, 480);

            // Prefers exactly 640x480. Otherwise it takes the largest size by width plus height
            // that fits within 640x480, then the largest offered, and null if none are listed.
            // Example: 320x240, 352x288 and 1280x720 give 352x288 (a sum of 640 against 560),
            // while 1280x720 and 1920x1080 alone give 1920x1080.
            var cap = DeviceInstance.VideoCapabilities.FirstOrDefault(x => x.FrameSize == preferredFrameSize);

            if (cap == null)
                cap = DeviceInstance.VideoCapabilities.OrderByDescending(x => x.FrameSize.Width + x.FrameSize.Height)
                    .Where(x => x.FrameSize.Width <= preferredFrameSize.Width && x.FrameSize.Height <= preferredFrameSize.Height)
                    .FirstOrDefault();

            if (cap == null)
                cap = DeviceInstance.VideoCapabilities.OrderByDescending(x => x.FrameSize.Width + x.FrameSize.Height).FirstOrDefault();

            return cap;
        }
    }
}
