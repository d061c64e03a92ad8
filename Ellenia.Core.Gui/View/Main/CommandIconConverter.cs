using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace Ellenia.Core.Gui.View.Main
{
	/// <summary>
	/// The image of a module command's icon name ("add.png"), from the images of Core.Gui; none
	/// for an unknown name.
	/// </summary>
	public class CommandIconConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var name = value as string;
			if (string.IsNullOrEmpty(name))
				return null;

			try
			{
				return new BitmapImage(new Uri("pack://application:,,,/Core.Gui;component/Images/" + name.ToLowerInvariant()));
			}
			catch (Exception)
			{
				return null;
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
