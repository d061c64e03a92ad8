using System;
using System.Globalization;
using System.Windows.Data;
using Ellenia.Core.Services.Model;

namespace Ellenia.Core.Gui.Converters
{
	/// <summary>
	/// Applies the letter case of the settings (215) to typed names.
	/// </summary>
	public class CharacterCasingConverter : IValueConverter
	{
		public static string ApplyCharacterCasing(string text)
		{
			if (text == null)
				return null;
			switch (ServiceLocator.GetService<CoreSettings>().CharacterCasing)
			{
				case CharacterCasing.Upper:
					return text.ToUpper();
				case CharacterCasing.Lower:
					return text.ToLower();
				default:
					return text;
			}
		}

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return ApplyCharacterCasing(value as string);
		}
	}
}
