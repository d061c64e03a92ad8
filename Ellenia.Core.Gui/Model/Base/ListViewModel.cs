using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Ellenia.Core.Services.Model;

namespace Ellenia.Core.Gui.Model.Base
{
	/// <summary>
	/// A module showing a list of items; the items are built when the module is initialized and
	/// built anew by RefreshItems.
	/// </summary>
	public class ListViewModel<T> : ModuleViewModel
	{
		private IList<T> _items = new List<T>();
		private T _selectedItem;
		private int _selectedIndex = -1;

		public IList<T> Items
		{
			get { return _items; }
			protected set
			{
				SetProperty(ref _items, value, () => Items);
				OnPropertyChanged(() => CountDesc);
			}
		}

		public T SelectedItem
		{
			get { return _selectedItem; }
			set
			{
				if (SetProperty(ref _selectedItem, value, () => SelectedItem))
					RefreshCommandsState();
			}
		}

		public int SelectedIndex
		{
			get { return _selectedIndex; }
			set { SetProperty(ref _selectedIndex, value, () => SelectedIndex); }
		}

		public string CountDesc
		{
			get { return "Liczba pozycji: " + (Items != null ? Items.Count : 0); }
		}

		public bool IsSelectedItem()
		{
			return SelectedItem != null;
		}

		public bool ContainsItems()
		{
			return Items != null && Items.Count > 0;
		}

		/// <summary>
		/// Initializes the module now rather than when it is first activated.
		/// </summary>
		public void Initialize()
		{
			EnsureInitialized();
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();
			Items = BuildItems();
		}

		protected virtual IList<T> BuildItems()
		{
			return new List<T>();
		}

		protected virtual void RefreshItems()
		{
			SelectedItem = default(T);
			Items = BuildItems();
			RefreshCommandsState();
		}

		/// <summary>
		/// Writes the items, a row each, to the exports folder as a CSV file named after the report.
		/// </summary>
		public void DoExport(string templateName)
		{
			DoExport(templateName, ".csv", (file, xslt) => WriteCsv(Items, file), true);
		}

		/// <summary>
		/// Writes an export named after the template through write (given the file and the
		/// template's transform, if any), then tells the user where it is.
		/// </summary>
		public void DoExport(string templateName, string extension, Action<string, string> write, bool showMessage)
		{
			var file = Path.Combine(Folders.ExportsPath, templateName + extension);
			try
			{
				write(file, Path.Combine(Folders.TemplatesPath, templateName + ".xslt"));
				if (showMessage)
					ExportMessageBox.ShowMessage(string.Format(Properties.Resources.MODULE_LIST_EXPORT_MESSAGE, file), file);
			}
			catch (Exception ex)
			{
				MessageBox.ShowError(Properties.Resources.MODULE_LIST_EXPORT_ERROR, ex);
			}
		}

		private static void WriteCsv(IEnumerable<T> items, string file)
		{
			var properties = typeof(T).GetProperties().Where(x => x.CanRead && x.GetIndexParameters().Length == 0).ToArray();
			var lines = new[] { string.Join(";", properties.Select(x => x.Name)) }
				.Concat(items.Select(item => string.Join(";", properties.Select(x => CsvValue(x.GetValue(item))))));
			File.WriteAllLines(file, lines, Encoding.UTF8);
		}

		internal static string CsvValue(object value)
		{
			var text = Convert.ToString(value) ?? "";
			return text.IndexOfAny(new[] { ';', '"', '\n', '\r' }) >= 0 ? "\"" + text.Replace("\"", "\"\"") + "\"" : text;
		}
	}
}
