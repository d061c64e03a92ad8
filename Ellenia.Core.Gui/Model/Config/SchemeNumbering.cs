using System.Collections.Generic;
using Ellenia.Core.Services.Model;

namespace Ellenia.Core.Gui.Model.Config
{
	/// <summary>
	/// The kinds of numbering a scheme may have, with their names.
	/// </summary>
	public static class SchemeNumbering
	{
		public static readonly IDictionary<NumberingType, string> Names = new Dictionary<NumberingType, string>
			{
				{ NumberingType.byYear, "Numeracja roczna" },
				{ NumberingType.byMonth, "Numeracja miesięczna" },
				{ NumberingType.bySequence, "Numeracja ciągła" }
			};

		public static string NameOf(NumberingType type)
		{
			string name;
			return Names.TryGetValue(type, out name) ? name : type.ToString();
		}
	}
}
