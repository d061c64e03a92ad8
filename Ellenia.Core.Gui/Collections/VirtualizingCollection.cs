/*
 * Presents a loader's rows as a read-only list that fetches them lazily: Count asks the loader
 * once and caches the total, and the indexer fetches a whole page of _pageSize rows the first time
 * any of its indexes is read, keeping it in _pages. Where hands new criteria to the loader, and
 * Reset drops both caches, then raises change events so bound grids ask for Count and items again.
 * Every mutating member throws NotSupportedException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Ellenia.Core.Services.Model;
using Ellenia.Core.Services.Model.Criteria;

namespace Ellenia.Core.Gui.Collections
{
	/// <summary>
	/// A read-only list over a data loader: the count is read first, and each page of pageSize
	/// items when one of its items is first wanted. Where sets the loader's filter and starts anew.
	/// </summary>
	public class VirtualizingCollection<T> : IVirtualizingCollection<T>, IList, INotifyCollectionChanged, INotifyPropertyChanged where T : class
	{
		private readonly int _pageSize;
		/// <summary>
		/// Loaded pages keyed by page number; a page missing here has not been asked for since the
		/// last Reset.
		/// </summary>
		private readonly Dictionary<int, IList<T>> _pages = new Dictionary<int, IList<T>>();
		/// <summary>
		/// Null until Count is first read, and again after Reset.
		/// </summary>
		private int? _count;

		public VirtualizingCollection(IDataViewLoader loader, int pageSize = 100)
		{
			DataProvider = loader;
			_pageSize = pageSize;
		}

		public event NotifyCollectionChangedEventHandler CollectionChanged;

		public event PropertyChangedEventHandler PropertyChanged;

		public IDataViewLoader DataProvider { get; private set; }

		public int Count
		{
			get { return (_count ?? (_count = DataProvider.GetDataCount())).Value; }
		}

		public T this[int index]
		{
			get
			{
				// With pageSize 100, index 250 is on page 2: the loader is asked for 200 and 300,
				// the page's first index and the next page's first, and the item is taken at
				// offset 50; an offset past the end of a short page yields null.
				var page = index / _pageSize;
				IList<T> items;
				if (!_pages.TryGetValue(page, out items))
					_pages[page] = items = DataProvider.GetDataItems<T>(page * _pageSize, (page + 1) * _pageSize);
				var offset = index % _pageSize;
				return offset < items.Count ? items[offset] : null;
			}
			set { throw new NotSupportedException(); }
		}

		public void Where(IList<ICriterion> criterions)
		{
			DataProvider.SetFilter(criterions);
			Reset();
		}

		private void Reset()
		{
			_pages.Clear();
			_count = null;
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Count"));
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Item[]"));
			CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		}

		public int IndexOf(T item)
		{
			// Only pages already loaded are searched, so an item on a page never read gives -1.
			foreach (var page in _pages)
			{
				var index = page.Value.IndexOf(item);
				if (index >= 0)
					return page.Key * _pageSize + index;
			}
			return -1;
		}

		public bool Contains(T item)
		{
			return IndexOf(item) >= 0;
		}

		public IEnumerator<T> GetEnumerator()
		{
			// Count is read on each pass and every index is fetched, so a full enumeration, and
			// CopyTo through it, loads every page.
			for (var i = 0; i < Count; i++)
				yield return this[i];
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public void CopyTo(T[] array, int arrayIndex)
		{
			foreach (var item in this)
				array[arrayIndex++] = item;
		}

		public bool IsReadOnly { get { return true; } }

		public void Add(T item) { throw new NotSupportedException(); }

		public void Insert(int index, T item) { throw new NotSupportedException(); }

		public bool Remove(T item) { throw new NotSupportedException(); }

		public void RemoveAt(int index) { throw new NotSupportedException(); }

		public void Clear() { throw new NotSupportedException(); }

		#region IList (for the grids' data binding)

		object IList.this[int index]
		{
			get { return this[index]; }
			set { throw new NotSupportedException(); }
		}

		bool IList.IsFixedSize { get { return false; } }

		object ICollection.SyncRoot { get { return this; } }

		bool ICollection.IsSynchronized { get { return false; } }

		int IList.Add(object value) { throw new NotSupportedException(); }

		bool IList.Contains(object value) { return Contains(value as T); }

		int IList.IndexOf(object value) { return IndexOf(value as T); }

		void IList.Insert(int index, object value) { throw new NotSupportedException(); }

		void IList.Remove(object value) { throw new NotSupportedException(); }

		void ICollection.CopyTo(Array array, int index)
		{
			foreach (var item in this)
				array.SetValue(item, index++);
		}

		#endregion
	}
}
