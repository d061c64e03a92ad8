/*
 * Turns a list of (id, description, tooltip) tuples into checkable items whose ticks mirror the
 * SelectedItems collection. Ids are parsed from the ";"-joined string. Ticking an item adds it to
 * or removes it from SelectedItems, and every change to that collection re-syncs each item's tick,
 * refreshes Display and raises SelectedItemsChanged.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Ellenia.Core.Gui.Model.Base
{
	/// <summary>
	/// A list of dictionary items to tick; the ticked ones are SelectedItems, kept as ids joined
	/// with ";" in the data (e.g. "3;7").
	/// </summary>
	public class MultiCheckViewModel : ViewModel
	{
		public MultiCheckViewModel(IList<Tuple<int, string, string>> items, string selectedIds)
		{
			// Empty entries are dropped, so "3;;7;" selects the same items as "3;7", and a null
			// string selects none.
			var selected = (selectedIds ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
			Items = items.Select(x => new MultiCheckItem(this, x.Item1, x.Item2, x.Item3)).ToList();
			// An item is matched by comparing its Id as text with the parsed entries, so an entry
			// that names no item is ignored.
			SelectedItems = new ObservableCollection<MultiCheckItem>(Items.Where(x => selected.Contains(x.Id.ToString())));
			// The handler is attached only after these ticks are set, so the initial selection
			// raises no SelectedItemsChanged.
			foreach (var item in SelectedItems)
				item.SetChecked(true);
			SelectedItems.CollectionChanged += (s, e) =>
			{
				// Every item is re-synced, not just the changed one, so the ticks also match after
				// a Clear or a Reset of the collection.
				foreach (var item in Items)
					item.SetChecked(SelectedItems.Contains(item));
				OnPropertyChanged(() => Display);
				SelectedItemsChanged?.Invoke(this, EventArgs.Empty);
			};
		}

		public event EventHandler SelectedItemsChanged;

		public IList<MultiCheckItem> Items { get; private set; }

		public ObservableCollection<MultiCheckItem> SelectedItems { get; private set; }

		/// <summary>
		/// The ticked items' descriptions, e.g. "Dzieci, Koty".
		/// </summary>
		public string Display
		{
			get { return string.Join(", ", SelectedItems.Select(x => x.Description)); }
		}

		public class MultiCheckItem : ViewModel
		{
			private readonly MultiCheckViewModel _owner;
			private bool _isChecked;

			internal MultiCheckItem(MultiCheckViewModel owner, int id, string description, string tooltip)
			{
				_owner = owner;
				Id = id;
				Description = description;
				Tooltip = tooltip;
			}

			public int Id { get; private set; }

			public string Description { get; private set; }

			public string Tooltip { get; private set; }

			public bool IsChecked
			{
				get { return _isChecked; }
				set
				{
					// The setter never writes _isChecked itself. The change flows through
					// SelectedItems, whose handler calls SetChecked, and ticking an item that is
					// already selected does nothing.
					if (value && !_owner.SelectedItems.Contains(this))
						_owner.SelectedItems.Add(this);
					else if (!value)
						_owner.SelectedItems.Remove(this);
				}
			}

			internal void SetChecked(bool value)
			{
				// SetChecked writes the field without going through IsChecked, so the collection
				// handler cannot loop back into Add or Remove.
				SetProperty(ref _isChecked, value, () => IsChecked);
			}
		}
	}
}
