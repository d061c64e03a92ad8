// Stand-in for the camera types of AForge.Video.DirectShow (AForge.NET, outside code that is not
// served here; a camera is a device that is not here), with only what Camera/CameraViewModel.cs
// uses. The device list is always empty, so the camera dialog shows "Nie połączono z kamerką";
// VideoCaptureDevice exists so the code compiles and runs, and it never starts.
using System;
using System.Drawing;
using AForge.Video;

namespace AForge.Video.DirectShow
{
	public static class FilterCategory
	{
		/// <summary>
		/// The DirectShow category of video input devices.
		/// </summary>
		public static readonly Guid VideoInputDevice = new Guid("860BB310-5D01-11d0-BD3B-00A0C911CE86");
	}

	/// <summary>
	/// A device found in a category.
	/// </summary>
	public class FilterInfo
	{
		public string MonikerString { get; }
	}

	/// <summary>
	/// The devices of a category: none here.
	/// </summary>
	public class FilterInfoCollection
	{
		public FilterInfoCollection(Guid category)
		{
		}

		public int Count => 0;

		public FilterInfo this[int index] => throw new ArgumentOutOfRangeException(nameof(index));
	}

	/// <summary>
	/// A size the camera can capture at.
	/// </summary>
	public class VideoCapabilities
	{
		public Size FrameSize { get; }
	}

	/// <summary>
	/// A camera opened by moniker. There is no camera here: it reports no capture sizes, Start
	/// leaves it stopped and NewFrame is never raised.
	/// </summary>
	public class VideoCaptureDevice
	{
		public VideoCaptureDevice(string moniker)
		{
		}

		public bool IsRunning => false;

		public VideoCapabilities[] VideoCapabilities { get; } = new VideoCapabilities[0];

		public VideoCapabilities VideoResolution { get; set; }

		public event NewFrameEventHandler NewFrame
		{
			add
			{
			}
			remove
			{
			}
		}

		public void Start()
		{
		}

		public void Stop()
		{
		}

		/// <summary>
		/// Shows nothing: there is no device whose settings could be shown.
		/// </summary>
		public void DisplayPropertyPage(IntPtr parentWindow)
		{
		}
	}
}
