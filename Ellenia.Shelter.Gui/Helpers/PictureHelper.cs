/*
 * Lets the user pick a PNG or JPG file, rejects files over 1 MB, loads the image, shrinks it to at
 * most 600 pixels wide keeping its proportions, and re-encodes it as JPEG. GetPicture returns the
 * JPEG bytes and the bitmap together in a PictureData, or null when the dialog is cancelled or the
 * file is too big.
 */
using Ellenia.Core.Gui.Extensions;
using Ellenia.Core.Gui.Model.Base;
using System;
using System.IO;
using System.IO.Compression;
using System.Windows;
using System.Windows.Media.Imaging;

namespace Ellenia.Shelter.Gui.Helpers
{
    /// <summary>
    /// Klasa do pomocy wyboru zdjęć
    /// </summary>
    public class PicturesHelper
    {
        /// <summary>
        /// Pobierz plik obrazu
        /// </summary>
        /// <param name="parent"></param>
        /// <returns></returns>
        public static PictureData GetPicture(Window parent = null)
        {
            var od = new Microsoft.Win32.OpenFileDialog
            {
                Filter = "Pliki obrazów (*.png,*.jpg)|*.png;*.jpg",
                InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.CommonPictures)
            };
            if (od.ShowDialog(parent) == true)
            {
                var fi = new FileInfo(od.FileName);
                // The limit applies to the file on disk, before resizing and re-encoding; 1024 *
                // 1024 is 1,048,576 bytes.
                if (fi.Length > 1024 * 1024)
                {
                    Core.Gui.Model.Base.MessageBox.ShowMessage("Wybrane zdjęcie ma za duży rozmiar, maksymalny rozmiar to 1 MB!", true);
                    return null;
                }
                // Pobranie zdjęcia
                var src = new BitmapImage();
                src.BeginInit();
                src.UriSource = new Uri(od.FileName);
                // OnLoad reads the whole file during EndInit, so the file is not kept open
                // afterwards; Freeze makes the bitmap immutable and usable from other threads.
                src.CacheOption = BitmapCacheOption.OnLoad;
                src.EndInit();
                src.Freeze();
                // Przeskalowanie obrazka
                int max_size = 600;
                // Height is scaled with integer division, so a 1200 x 900 image becomes 600 x 450;
                // images 600 pixels wide or narrower are kept as loaded.
                var img = src.PixelWidth > max_size ? src.CreateResizedImage(max_size, max_size * src.PixelHeight / src.PixelWidth, 1) : src;
                // Skopiuj dane obrazka
                using (var ms = new MemoryStream())
                {
                    var encoder = new JpegBitmapEncoder();
                    // Data holds this re-encoded JPEG at quality 70 of 100, not the original file
                    // bytes.
                    encoder.QualityLevel = 70;
                    encoder.Frames.Add(BitmapFrame.Create(img));
                    encoder.Save(ms);
                    // Utworzenie zdjęcia
                    return new PictureData
                    {
                        Data = ms.ToArray(),
                        Image = img
                    };
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Przewchowuje dane obrazka ugk etapie podglądu i przed zapisaniem do pliku
    /// </summary>
    public class PictureData
    {
        /// <summary>
        /// Dane obrazka w postaci JPEG
        /// </summary>
        public byte[] Data { get; set; }
        /// <summary>
        /// Załadowany obrazek
        /// </summary>
        public BitmapSource Image { get; set; }
    }
}
