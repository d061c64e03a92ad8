using System;
using System.Globalization;
using System.Windows.Data;
using Ellenia.Core.Gui.Model.Config;
using Ellenia.Core.Services.Model;

namespace Ellenia.Core.Gui.View
{
	/// <summary>
	/// Shows the numbering of a scheme by its name, e.g. "Numeracja roczna".
	/// </summary>
	public class NumberingTypeConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value is NumberingType ? SchemeNumbering.NameOf((NumberingType)value) : value;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
