using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Ellenia.Core.Services.Model
{
	/// <summary>
	/// Document number: a prefix and a counter, counted anew each year ("15/2023"), each month
	/// ("15/05/2023") or in one sequence ("15"). The full number puts the prefix before it
	/// ("P 15/2023"). It is stored as RawNumber, "P|2023||00000015", whose fixed width lets the
	/// database compare numbers of one period and take their maximum.
	/// </summary>
	[Serializable]
	public class Number
	{
		private static readonly Regex ShortFormat = new Regex(@"^(?<counter>\d+)(/(?<month>\d{2}))?(/(?<year>\d{4}))?$");
		private static readonly Regex FullFormat = new Regex(@"^(?<prefix>\D*?)\s*(?<number>\d[\d/]*)$");

		private string _prefix = "";
		private int _counter;
		private int? _year;
		private int? _month;
		private string _invalid;

		public Number()
		{
		}

		/// <summary>
		/// Number as typed without its prefix, e.g. ("15/2023", "P").
		/// </summary>
		public Number(string number, string prefix)
		{
			_prefix = (prefix ?? "").Trim();
			if (!SetShort((number ?? "").Trim()))
				_invalid = _prefix + "|" + number;
		}

		private Number(string prefix, int counter, int? year, int? month)
		{
			_prefix = prefix ?? "";
			_counter = counter;
			_year = year;
			_month = month;
		}

		public bool IsValidFormat
		{
			get { return _invalid == null && _counter > 0; }
		}

		/// <summary>
		/// The stored form; a value of another form is kept as it is and is not a valid number.
		/// </summary>
		public string RawNumber
		{
			get
			{
				if (_invalid != null) return _invalid;
				return Raw(_prefix, _year, _month) + _counter.ToString("D8");
			}
			set
			{
				_invalid = null;
				var parts = (value ?? "").Split('|');
				int counter, year = 0, month = 0;
				if (parts.Length == 4
					&& int.TryParse(parts[3], NumberStyles.None, CultureInfo.InvariantCulture, out counter)
					&& (parts[1] == "" || int.TryParse(parts[1], out year))
					&& (parts[2] == "" || int.TryParse(parts[2], out month)))
				{
					_prefix = parts[0];
					_counter = counter;
					_year = parts[1] == "" ? (int?)null : year;
					_month = parts[2] == "" ? (int?)null : month;
				}
				else
				{
					_invalid = value;
				}
			}
		}

		private static string Raw(string prefix, int? year, int? month)
		{
			return string.Format("{0}|{1}|{2}|", prefix, year.HasValue ? year.Value.ToString("D4") : "", month.HasValue ? month.Value.ToString("D2") : "");
		}

		private static int? YearOf(NumberingType? type, DateTime date)
		{
			return type == NumberingType.byYear || type == NumberingType.byMonth ? date.Year : (int?)null;
		}

		private static int? MonthOf(NumberingType? type, DateTime date)
		{
			return type == NumberingType.byMonth ? date.Month : (int?)null;
		}

		/// <summary>
		/// Pattern (for LIKE) of all numbers with the prefix in the period of the date.
		/// </summary>
		public static object AllIn(NumberingType? numberingType, DateTime date, string prefix)
		{
			return new Number { _invalid = Raw((prefix ?? "").Trim(), YearOf(numberingType, date), MonthOf(numberingType, date)) + "%" };
		}

		/// <summary>
		/// The first number of the period of the date, without a prefix.
		/// </summary>
		public static Number First(NumberingType? numberingType, DateTime date)
		{
			return new Number("", 1, YearOf(numberingType, date), MonthOf(numberingType, date));
		}

		public Number Next()
		{
			return new Number(_prefix, _counter + 1, _year, _month);
		}

		/// <summary>
		/// Reads a full number such as "P 15/2023" or "15/05/2023"; check IsValidFormat.
		/// </summary>
		public static Number Parse(string number)
		{
			var match = FullFormat.Match((number ?? "").Trim());
			return match.Success
				? new Number(match.Groups["number"].Value, match.Groups["prefix"].Value)
				: new Number { _invalid = number };
		}

		/// <summary>
		/// Whether the text, typed without its prefix, is a number of that numbering whose counter
		/// has at least minLength digits.
		/// </summary>
		public static bool IsValidNumber(string number, NumberingType numberingType, int minLength)
		{
			var match = ShortFormat.Match((number ?? "").Trim());
			if (!match.Success || match.Groups["counter"].Value.Length < minLength)
				return false;

			var parsed = new Number(number, "");
			return parsed.IsValidFormat
				&& parsed._year.HasValue == (numberingType != NumberingType.bySequence)
				&& parsed._month.HasValue == (numberingType == NumberingType.byMonth);
		}

		private bool SetShort(string number)
		{
			var match = ShortFormat.Match(number);
			if (!match.Success || (match.Groups["month"].Success && !match.Groups["year"].Success))
				return false;

			_counter = int.Parse(match.Groups["counter"].Value, CultureInfo.InvariantCulture);
			_year = match.Groups["year"].Success ? int.Parse(match.Groups["year"].Value) : (int?)null;
			_month = match.Groups["month"].Success ? int.Parse(match.Groups["month"].Value) : (int?)null;
			return _counter > 0 && (!_month.HasValue || (_month >= 1 && _month <= 12));
		}

		/// <summary>
		/// The number without its prefix, e.g. "15/2023".
		/// </summary>
		public string ToShortString()
		{
			if (_invalid != null) return _invalid;
			return _counter + (_month.HasValue ? "/" + _month.Value.ToString("D2") : "") + (_year.HasValue ? "/" + _year.Value : "");
		}

		public override string ToString()
		{
			return _invalid != null || string.IsNullOrEmpty(_prefix) ? ToShortString() : _prefix + " " + ToShortString();
		}

		public override bool Equals(object obj)
		{
			var number = obj as Number;
			return number != null && number.RawNumber == RawNumber;
		}

		public override int GetHashCode()
		{
			return RawNumber.GetHashCode();
		}
	}
}
