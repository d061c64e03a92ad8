/*
 * Gives a statistics module a filter whose criteria are passed to RefreshItems, first on
 * initialization and again on each apply; reset clears the criteria and applies them at once.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Ellenia.Core.Gui.Model.Common;
using Ellenia.Core.Services.Model.Criteria;

namespace Ellenia.Core.Gui.Model.Base
{
	/// <summary>
	/// A module (statistics) that shows what its filter's criteria select.
	/// </summary>
	public class FilteredViewModel<TFilter> : ModuleViewModel where TFilter : PointFilterModel, new()
	{
		private TFilter _filter = new TFilter();

		public FilteredViewModel()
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
			RefreshItems(Filter.BuildCriterions());
		}

		/// <summary>
		/// Does nothing here; a module overrides it to load what the given criteria select.
		/// </summary>
		protected virtual void RefreshItems(IList<ICriterion> filters)
		{
		}

		public void OnApplyFilter()
		{
			// A first apply on a module not yet initialized runs OnInitialize, so the criteria are
			// passed twice in a row.
			EnsureInitialized();
			RefreshItems(Filter.BuildCriterions());
		}

		public void OnResetFilter()
		{
			Filter.ClearCriterions();
			OnApplyFilter();
		}
	}
}
