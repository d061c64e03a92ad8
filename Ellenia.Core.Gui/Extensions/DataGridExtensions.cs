using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Ellenia.Core.Gui.Extensions
{
	public static class DataGridExtensions
	{
		/// <summary>
		/// Writes the rows shown in the grid (not the new-row placeholder), with the headers of its
		/// visible bound columns in their order on screen, as CSV.
		/// </summary>
		public static void ExportToCsv(this DataGrid grid, string file)
		{
			var columns = grid.Columns.OfType<DataGridBoundColumn>().Where(x => x.Binding is Binding && x.Visibility == Visibility.Visible).OrderBy(x => x.DisplayIndex).ToList();
			var lines = new[] { string.Join(";", columns.Select(x => Csv(x.Header))) }
				.Concat(grid.Items.Cast<object>().Where(x => x != CollectionView.NewItemPlaceholder).Select(item => string.Join(";", columns.Select(x => Csv(Shown(item, (Binding)x.Binding))))));
			File.WriteAllLines(file, lines, Encoding.UTF8);
		}

		/// <summary>
		/// The value as the column shows it: through the binding's converter and string format.
		/// </summary>
		private static object Shown(object item, Binding binding)
		{
			var value = binding.Path != null ? Value(item, binding.Path.Path) : item;
			var culture = binding.ConverterCulture ?? CultureInfo.CurrentCulture;
			if (binding.Converter != null)
				value = binding.Converter.Convert(value, typeof(string), binding.ConverterParameter, culture);
			if (!string.IsNullOrEmpty(binding.StringFormat) && value != null)
				value = string.Format(culture, binding.StringFormat.Contains("{") ? binding.StringFormat : "{0:" + binding.StringFormat + "}", value);
			return value;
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
