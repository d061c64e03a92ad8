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
	/// Current stock list; it is filtered with InvoicesFilterModel, not StoreFilterModel.
	/// </summary>
	public class StoreViewModel : FilteredListViewModel<InvoicesFilterModel, StoreView>
	{
		private IStoreService _storeService;

		public StoreViewModel()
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
			// Insert has no selection check and is always available.
			return mcBuilder
			  .AddNewCommand(
				new DelegateCommand(OnInsert),
				Resources.CMD_STORE_INSERT,
				Resources.CMD_STORE_INSERT_TOOLTIP,
				"200",
				"store_in.png",
				Key.Insert)
			  .AddNewCommand(
				new DelegateCommand(OnRemove, IsSelectedItem),
				Resources.CMD_STORE_REMOVE,
				Resources.CMD_STORE_REMOVE_TOOLTIP,
				"200",
				"store_out.png",
				Key.Delete)
			  .AddNewCommand(
				new DelegateCommand(OnDetails, IsSelectedItem),
				Resources.CMD_STORE_DETAILS,
				Resources.CMD_STORE_DETAILS_TOOLTIP,
				"200",
				"store_out.png",
				Key.Return)
			  .AddNewCommand(
				new DelegateCommand(OnPrint, ContainsItems),
				Resources.CMD_STORE_PRINT,
				Resources.CMD_STORE_PRINT_TOOLTIP,
				"200",
				"print.png",
				Key.F5)
			  .AddNewCommand(
				new DelegateCommand(OnExport, ContainsItems),
				Resources.CMD_STORE_EXPORT,
				Resources.CMD_STORE_EXPORT_TOOLTIP,
				"200",
				"Export.png",
				Key.F6)
			  .ToList();
		}

		/// <summary>
		/// Returns a list of view items that may be loaded from any datasource.
		/// Used in initializing an Items collection.
		/// </summary>
		/// <returns></returns>
		protected override IList<StoreView> BuildItems()
		{
			IDataViewLoader loader = _storeService.GetDataLoader(typeof(StoreView));
			// Stock rows are listed by Name in ascending order.
			loader.SetSort(Order.Asc("Name"));

			return new VirtualizingCollection<StoreView>(loader);
		}

		private void OnInsert()
		{
		}

		private void OnRemove()
		{
		}

		private void OnDetails()
		{
		}

		/// <summary>
		/// Prints out current stock.
		/// </summary>
		private void OnPrint()
		{
			// The printout lists the current Items and shows the active filter description above
			// the table.
			ReportViewer.DoPrintout("Czy na pewno chcesz wydrukować aktualny stan magazynu?", viewer =>
			{
				viewer
					.AddTableCodes(new StoreCodes().GetTableCodes(Items, false), Filter.CriterionDescription)
					.Generate("Magazyn - zastawy i towary na stanie");
			}, null, true);
		}

		/// <summary>
		/// Exports current stock.
		/// </summary>
		private void OnExport()
		{
			DoExport("Magazyn - zastawy i towary na stanie");
		}
	}
}
