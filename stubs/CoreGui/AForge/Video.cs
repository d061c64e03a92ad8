// Stand-in for the frame types of AForge.Video (AForge.NET, outside code that is not served here),
// with only what Camera/CameraViewModel.cs uses. No camera is here, so no frame is ever delivered.
using System;
using System.Drawing;

namespace AForge.Video
{
	public class NewFrameEventArgs : EventArgs
	{
		public Bitmap Frame { get; }
	}

	public delegate void NewFrameEventHandler(object sender, NewFrameEventArgs eventArgs);
}
