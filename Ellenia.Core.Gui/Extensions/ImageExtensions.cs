using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Ellenia.Core.Gui.Extensions
{
	public static class ImageExtensions
	{
		/// <summary>
		/// Reads the image from its bytes (e.g. a stored picture).
		/// </summary>
		public static void LoadFrom(this BitmapImage image, byte[] data)
		{
			image.BeginInit();
			image.CacheOption = BitmapCacheOption.OnLoad;
			image.StreamSource = new MemoryStream(data);
			image.EndInit();
			image.Freeze();
		}

		/// <summary>
		/// The image drawn at width x height inside a margin.
		/// </summary>
		public static BitmapSource CreateResizedImage(this BitmapSource source, int width, int height, int margin)
		{
			var rect = new Rect(margin, margin, width - margin * 2, height - margin * 2);
			var group = new DrawingGroup();
			RenderOptions.SetBitmapScalingMode(group, BitmapScalingMode.HighQuality);
			group.Children.Add(new ImageDrawing(source, rect));

			var visual = new DrawingVisual();
			using (var context = visual.RenderOpen())
				context.DrawDrawing(group);

			var result = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Default);
			result.Render(visual);
			return result;
		}
	}
}
