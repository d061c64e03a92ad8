/*
 * Leaves values unchanged on their way to the view and applies the letter case from the
 * CoreSettings service to text coming back; a value that is not a string reaches Apply as null.
 */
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
			return Model.TextCasing.Apply(text, ServiceLocator.GetService<CoreSettings>());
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
