using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Ellenia.Core.Gui.Reports;

namespace Ellenia.Core.Service.Model.Reports
{
	/// <summary>
	/// The codes of one kind of item that a template holds: each code is named prefix_name (e.g.
	/// "zwie_chip" for the name "chip" under the prefix "zwie") and written in the template as
	/// {zwie_chip}.
	/// </summary>
	public abstract class Codes<T>
	{
		/// <summary>
		/// Name of the ordinal column that GetTableCodes adds to numbered tables.
		/// </summary>
		public const string ORDINAL = "lp";

		protected Codes(string prefix)
		{
			Prefix = prefix;
		}

		public string Prefix { get; private set; }

		/// <summary>
		/// The values of one item by their names without the prefix.
		/// </summary>
		protected abstract IDictionary<string, object> GetCodes(T item);

		/// <summary>
		/// The item's codes by their full names. A null item gives no codes, so that its codes in
		/// the template print empty.
		/// </summary>
		public IDictionary<string, object> GetItemCodes(T item)
		{
			var codes = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
			if (item == null)
				return codes;

			foreach (var code in GetCodes(item))
				codes[CodeName(code.Key)] = code.Value;
			return codes;
		}

		/// <summary>
		/// A table named after the prefix with a row for each item and a column for each code;
		/// numbered adds the ordinal column prefix_lp (1, 2, ...). A template repeats its table row
		/// that holds these codes once for each row.
		/// </summary>
		public DataTable GetTableCodes(IEnumerable<T> items, bool numbered = true)
		{
			var table = new DataTable(Prefix);
			if (numbered)
				table.Columns.Add(CodeName(ORDINAL), typeof(object));

			var ordinal = 0;
			foreach (var item in (items ?? Enumerable.Empty<T>()).Where(x => x != null))
			{
				var row = table.NewRow();
				if (numbered)
					row[CodeName(ORDINAL)] = ++ordinal;
				foreach (var code in GetCodes(item))
				{
					var name = CodeName(code.Key);
					if (!table.Columns.Contains(name))
						table.Columns.Add(name, typeof(object));
					row[name] = code.Value ?? DBNull.Value;
				}
				table.Rows.Add(row);
			}
			return table;
		}

		/// <summary>
		/// The values as text, one a line; null and empty values are left out.
		/// </summary>
		protected string Lines(params object[] values)
		{
			return string.Join(Environment.NewLine, (values ?? new object[0]).Select(CodeValue.Format).Where(x => !string.IsNullOrEmpty(x)));
		}

		private string CodeName(string name)
		{
			return Prefix + "_" + name;
		}
	}
}
