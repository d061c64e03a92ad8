/*
 * Ties a list module to its filter: after the items are built at initialization or on refresh, the
 * filter's criteria go to Items when it is a virtualizing collection, which then reloads; any
 * other list is left unfiltered.
 */
using System.Windows.Input;
using Ellenia.Core.Gui.Collections;
using Ellenia.Core.Gui.Model.Common;

namespace Ellenia.Core.Gui.Model.Base
{
	/// <summary>
	/// A list whose items the filter narrows: the filter's criteria go to the items' loader.
	/// </summary>
	public class FilteredListViewModel<TFilter, TItem> : ListViewModel<TItem> where TFilter : PointFilterModel, new()
	{
		private TFilter _filter = new TFilter();

		public FilteredListViewModel()
		{
			ApplyFilterCommand = new DelegateCommand(OnApplyFilter);
			ResetFilterCommand = new DelegateCommand(OnResetFilter);
		}

		public TFilter Filter
		{
			get { return _filter; }
			set { SetProperty(ref _filter, value, () => Filter); }
		}

		public ICommand ApplyFilterCommand { get; private set; }

		public ICommand ResetFilterCommand { get; private set; }

		protected override void OnInitialize()
		{
			base.OnInitialize();
			ApplyFilter();
		}

		protected override void RefreshItems()
		{
			base.RefreshItems();
			ApplyFilter();
		}

		private void ApplyFilter()
		{
			(Items as IVirtualizingCollection<TItem>)?.Where(Filter.BuildCriterions());
			// Where drops the collection's cached count, so the shown count is raised again.
			OnPropertyChanged(() => CountDesc);
		}

		public void OnApplyFilter()
		{
			// On a module not yet initialized this first runs OnInitialize, then the refresh
			// builds and filters the items once more.
			EnsureInitialized();
			RefreshItems();
		}

		public void OnResetFilter()
		{
			Filter.ClearCriterions();
			OnApplyFilter();
		}
	}
}
