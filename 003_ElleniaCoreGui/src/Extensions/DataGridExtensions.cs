using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using System.Windows.Data;

namespace Ellenia.Core.Gui.Extensions
{
	public static class DataGridExtensions
	{
		/// <summary>
		/// Writes the rows shown in the grid, with the headers of its bound columns, as CSV.
		/// </summary>
		public static void ExportToCsv(this DataGrid grid, string file)
		{
			var columns = grid.Columns.OfType<DataGridBoundColumn>().Where(x => x.Binding is Binding).ToList();
			var lines = new[] { string.Join(";", columns.Select(x => Csv(x.Header))) }
				.Concat(grid.Items.Cast<object>().Select(item => string.Join(";", columns.Select(x => Csv(Value(item, ((Binding)x.Binding).Path.Path))))));
			File.WriteAllLines(file, lines, Encoding.UTF8);
		}

		private static object Value(object item, string path)
		{
			foreach (var name in path.Split('.'))
			{
				if (item == null)
					return null;
				var property = item.GetType().GetProperty(name);
				item = property != null ? property.GetValue(item) : null;
			}
			return item;
		}

		private static string Csv(object value)
		{
			var text = System.Convert.ToString(value) ?? "";
			return text.IndexOfAny(new[] { ';', '"', '\n', '\r' }) >= 0 ? "\"" + text.Replace("\"", "\"\"") + "\"" : text;
		}
	}
}
