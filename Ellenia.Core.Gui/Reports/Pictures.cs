using System;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using A = DocumentFormat.OpenXml.Drawing;
using DW = DocumentFormat.OpenXml.Drawing.Wordprocessing;
using PIC = DocumentFormat.OpenXml.Drawing.Pictures;

namespace Ellenia.Core.Gui.Reports
{
	/// <summary>
	/// Pictures put into documents in place of a code whose value is a PNG, JPEG, GIF or BMP
	/// image: at most 5 cm wide, in their own proportions.
	/// </summary>
	internal static class Pictures
	{
		private const long EmuPerPixel = 9525;
		private const long MaxWidth = 1800000;

		public static bool CanShow(byte[] data)
		{
			return ContentType(data) != null;
		}

		/// <summary>
		/// The first id of a drawing that no drawing of the document has yet.
		/// </summary>
		public static uint NextId(MainDocumentPart main)
		{
			var roots = new OpenXmlElement[] { main.Document }
				.Concat(main.HeaderParts.Select(x => x.Header))
				.Concat(main.FooterParts.Select(x => x.Footer));
			var ids = roots.Where(x => x != null).SelectMany(x => x.Descendants<DW.DocProperties>()).Select(x => x.Id != null ? x.Id.Value : 0U).ToList();
			return (ids.Count > 0 ? ids.Max() : 0U) + 1;
		}

		/// <summary>
		/// Stores the image in the part and gives the drawing that shows it inline.
		/// </summary>
		public static Drawing Add(OpenXmlPart part, byte[] data, uint id)
		{
			var imagePart = AddImagePart(part, ContentType(data));
			using (var stream = new MemoryStream(data))
				imagePart.FeedData(stream);
			var relationshipId = part.GetIdOfPart(imagePart);

			long width, height;
			Size(data, out width, out height);

			var name = "Zdjęcie " + id;
			return new Drawing(
				new DW.Inline(
					new DW.Extent { Cx = width, Cy = height },
					new DW.EffectExtent { LeftEdge = 0L, TopEdge = 0L, RightEdge = 0L, BottomEdge = 0L },
					new DW.DocProperties { Id = id, Name = name },
					new DW.NonVisualGraphicFrameDrawingProperties(new A.GraphicFrameLocks { NoChangeAspect = true }),
					new A.Graphic(
						new A.GraphicData(
							new PIC.Picture(
								new PIC.NonVisualPictureProperties(
									new PIC.NonVisualDrawingProperties { Id = 0U, Name = name },
									new PIC.NonVisualPictureDrawingProperties()),
								new PIC.BlipFill(
									new A.Blip { Embed = relationshipId },
									new A.Stretch(new A.FillRectangle())),
								new PIC.ShapeProperties(
									new A.Transform2D(new A.Offset { X = 0L, Y = 0L }, new A.Extents { Cx = width, Cy = height }),
									new A.PresetGeometry(new A.AdjustValueList()) { Preset = A.ShapeTypeValues.Rectangle })))
						{ Uri = "http://schemas.openxmlformats.org/drawingml/2006/picture" }))
				{
					DistanceFromTop = 0U,
					DistanceFromBottom = 0U,
					DistanceFromLeft = 0U,
					DistanceFromRight = 0U
				});
		}

		private static ImagePart AddImagePart(OpenXmlPart part, string contentType)
		{
			var main = part as MainDocumentPart;
			if (main != null)
				return main.AddImagePart(contentType);
			var header = part as HeaderPart;
			if (header != null)
				return header.AddImagePart(contentType);
			var footer = part as FooterPart;
			if (footer != null)
				return footer.AddImagePart(contentType);
			throw new NotSupportedException("Zdjęcia można wstawiać tylko do treści, nagłówków i stopek dokumentu");
		}

		private static string ContentType(byte[] data)
		{
			if (data == null || data.Length < 24)
				return null;
			if (data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
				return "image/png";
			if (data[0] == 0xFF && data[1] == 0xD8)
				return "image/jpeg";
			if (data[0] == 'G' && data[1] == 'I' && data[2] == 'F')
				return "image/gif";
			if (data[0] == 'B' && data[1] == 'M')
				return "image/bmp";
			return null;
		}

		/// <summary>
		/// The size in EMU: the image's own at 96 dpi, made smaller to the largest width. The
		/// pixel size is read from the file's header; when it cannot be read, the picture is square.
		/// </summary>
		private static void Size(byte[] data, out long width, out long height)
		{
			int pixelsWide, pixelsHigh;
			if (!Pixels(data, out pixelsWide, out pixelsHigh) || pixelsWide <= 0 || pixelsHigh <= 0)
			{
				width = height = MaxWidth;
				return;
			}

			width = pixelsWide * EmuPerPixel;
			height = pixelsHigh * EmuPerPixel;
			if (width > MaxWidth)
			{
				height = height * MaxWidth / width;
				width = MaxWidth;
			}
		}

		private static bool Pixels(byte[] data, out int width, out int height)
		{
			width = height = 0;
			switch (ContentType(data))
			{
				case "image/png":
					width = BigEndian(data, 16, 4);
					height = BigEndian(data, 20, 4);
					return true;
				case "image/gif":
					width = data[6] | data[7] << 8;
					height = data[8] | data[9] << 8;
					return true;
				case "image/bmp":
					width = BitConverter.ToInt32(data, 18);
					height = Math.Abs(BitConverter.ToInt32(data, 22));
					return true;
				case "image/jpeg":
					return JpegPixels(data, out width, out height);
			}
			return false;
		}

		/// <summary>
		/// Reads the frame header (SOF0-SOF15 but DHT, JPG and DAC) of a JPEG file.
		/// </summary>
		private static bool JpegPixels(byte[] data, out int width, out int height)
		{
			width = height = 0;
			var i = 2;
			while (i + 9 < data.Length)
			{
				if (data[i] != 0xFF)
					return false;
				var marker = data[i + 1];
				if (marker == 0xFF)
				{
					i++;
					continue;
				}
				if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
				{
					height = BigEndian(data, i + 5, 2);
					width = BigEndian(data, i + 7, 2);
					return true;
				}
				i += 2 + BigEndian(data, i + 2, 2);
			}
			return false;
		}

		private static int BigEndian(byte[] data, int offset, int count)
		{
			var value = 0;
			for (var i = 0; i < count; i++)
				value = value << 8 | data[offset + i];
			return value;
		}
	}
}
