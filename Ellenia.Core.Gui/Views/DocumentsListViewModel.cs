using System.Collections.Generic;
using System.Linq;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Gui.Views.Base;

namespace Ellenia.Core.Gui.Views
{
	/// <summary>
	/// Dialog that lets the user choose one of the documents of an operation to open.
	/// </summary>
	public class DocumentsListViewModel : DialogModel
	{
		private KeyValuePair<int, string>? _selectedItem;

		public DocumentsListViewModel()
			: base(new DocumentsListView())
		{
			SaveText = "Otwórz";
		}

		public IList<KeyValuePair<int, string>> Items { get; private set; }

		public KeyValuePair<int, string>? SelectedItem
		{
			get { return _selectedItem; }
			set { SetProperty(ref _selectedItem, value, () => SelectedItem); }
		}

		/// <summary>
		/// Shows the documents (id, title) in their order; the id of the chosen one, or 0 when
		/// the user chose none.
		/// </summary>
		public int Show(IDictionary<int, string> docs)
		{
			Items = docs.ToList();
			OnPropertyChanged(() => Items);
			SelectedItem = Items.Count > 0 ? Items[0] : (KeyValuePair<int, string>?)null;
			return Show() && SelectedItem.HasValue ? SelectedItem.Value.Key : 0;
		}

		protected override bool OnValidate(int page)
		{
			Validate(() => SelectedItem, x => !x.HasValue, "Wybierz dokument");
			return base.OnValidate(page);
		}
	}
}
