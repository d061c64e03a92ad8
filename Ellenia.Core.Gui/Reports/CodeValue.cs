using System;
using System.Globalization;

namespace Ellenia.Core.Gui.Reports
{
	/// <summary>
	/// How a code's value is written into a document: dates without a midnight time, yes/no in
	/// Polish, numbers in the current culture, nothing for null. A byte[] value is a picture.
	/// </summary>
	internal static class CodeValue
	{
		public static bool IsPicture(object value)
		{
			var data = value as byte[];
			return data != null && data.Length > 0;
		}

		public static string Format(object value)
		{
			if (value == null || value is DBNull || value is byte[])
				return "";
			if (value is string)
				return (string)value;
			if (value is DateTime)
			{
				var date = (DateTime)value;
				return date.TimeOfDay == TimeSpan.Zero ? date.ToShortDateString() : date.ToString("g", CultureInfo.CurrentCulture);
			}
			if (value is bool)
				return (bool)value ? "tak" : "nie";
			var formattable = value as IFormattable;
			return formattable != null ? formattable.ToString(null, CultureInfo.CurrentCulture) : value.ToString();
		}
	}
}
