using System.Collections.Generic;
using System.Windows.Input;
using Ellenia.Core.Gui.Collections;
using Ellenia.Core.Gui.Model;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Gui.Reports;
using Ellenia.Core.Services.Model;
using Ellenia.Core.Services.Model.Criteria;
using Ellenia.Shelter.Gui.Properties;
using Ellenia.Shelter.Gui.Reports;
using Ellenia.Shelter.Services.Model;
using Ellenia.Shelter.Services.Model.Stores;

namespace Ellenia.Shelter.Gui.Model
{
	/// <summary>
	/// View model for STORE HISTORY view.
	/// </summary>
	public class StoreHistoryViewModel : FilteredListViewModel<StoreHistoryFilterModel, StoreHistoryView>
	{
		private IStoreService _storeService;

		public StoreHistoryViewModel()
		{
			_storeService = ServiceLocator.GetService<IStoreService>();
		}

		/// <summary>
		/// Builds a list of available module commands.
		/// </summary>
		/// <param name="mcBuilder">Module commands builder.</param>
		/// <returns>New module commands builder.</returns>
		protected override IList<ModuleCommand> BuildCommands(IModuleCommandBuilder mcBuilder)
		{
			return mcBuilder
			  .AddNewCommand(
				new DelegateCommand(OnPreview, IsSelectedItem),
				Resources.CMD_STORE_HISTORY_PREVIEW,
				Resources.CMD_STORE_HISTORY_PREVIEW_TOOLTIP,
				"200",
				"show.png",
				Key.Return)
			  .AddNewCommand(
				new DelegateCommand(OnDelete, IsSelectedItem),
				Resources.CMD_STORE_HISTORY_DELETE,
				Resources.CMD_STORE_HISTORY_DELETE_TOOLTIP,
				"200",
				"delete.png",
				Key.Delete)
			  .AddNewCommand(
				new DelegateCommand(OnPrint, ContainsItems),
				Resources.CMD_STORE_HISTORY_PRINT,
				Resources.CMD_STORE_HISTORY_PRINT_TOOLTIP,
				"200",
				"print.png",
				Key.F5)
			  .AddNewCommand(
				new DelegateCommand(OnExport, ContainsItems),
				Resources.CMD_STORE_HISTORY_EXPORT,
				Resources.CMD_STORE_HISTORY_EXPORT_TOOLTIP,
				"200",
				"export.png",
				Key.F6)
			  .ToList();
		}

		/// <summary>
		/// Returns a list of view items that may be loaded from any datasource.
		/// Used in initializing a Items collection.
		/// </summary>
		/// <returns></returns>
		protected override IList<StoreHistoryView> BuildItems()
		{
			IDataViewLoader loader = _storeService.GetDataLoader(typeof(StoreHistoryView));
			// History rows are loaded oldest first.
			loader.SetSort(Order.Asc("Date"));

			// The virtualizing collection fetches rows from the loader on demand instead of
			// loading the whole history at once.
			return new VirtualizingCollection<StoreHistoryView>(loader);
		}

		private void OnPreview()
		{
		}

		private void OnDelete()
		{
		}

		/// <summary>
		/// Prints out all store history items.
		/// </summary>
		private void OnPrint()
		{
			// The printout lists the current Items and shows the active filter description above
			// the table.
			ReportViewer.DoPrintout("Czy na pewno chcesz wydrukować historię operacji na magazynie?", viewer =>
			{
				viewer
					.AddTableCodes(new StoreHistoryCodes().GetTableCodes(Items, false), Filter.CriterionDescription)
					.Generate("Magazyn - historia sprzedanych towarów");
			}, null, true);
		}

		/// <summary>
		/// Exports all store history items.
		/// </summary>
		private void OnExport()
		{
			DoExport("Magazyn - historia sprzedanych towarów");
		}
	}
}
