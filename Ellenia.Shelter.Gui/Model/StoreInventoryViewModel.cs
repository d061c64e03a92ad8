/*
 * List view model for store inventory rows. It resolves IStoreService once, builds Items as a
 * VirtualizingCollection over the service's data loader sorted by Number, and exposes four
 * commands. Marking needs a selected row; clearing marks, printing and exporting need the list to
 * contain items. Print and export both work over Items, and print also adds the filter's
 * CriterionDescription to the report.
 */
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
	public class StoreInventoryViewModel : FilteredListViewModel<StoreInventoryFilterModel, StoreInventoryView>
	{
		/// <summary>
		/// Resolved once in the constructor and used by BuildItems to get the loader for inventory
		/// rows.
		/// </summary>
		private IStoreService _storeService;

		public StoreInventoryViewModel()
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
			// Each command gets an action, a can-execute check, label, tooltip, a string argument,
			// an icon and a shortcut; mark uses Space, while clear marks gets Key.None and so has
			// no shortcut.
			return mcBuilder
			  .AddNewCommand(
				new DelegateCommand(OnMark, IsSelectedItem),
				Resources.CMD_STORE_INVENTORY_MARK,
				Resources.CMD_STORE_INVENTORY_MARK_TOOLTIP,
				null,
				"mark.png",
				Key.Space)
			  .AddNewCommand(
				new DelegateCommand(OnClearMarks, ContainsItems),
				Resources.CMD_STORE_INVENTORY_CLEAR_MARKS,
				Resources.CMD_STORE_INVENTORY_CLEAR_MARKS_TOOLTIP,
				null,
				"mark.png",
				Key.None)
			  .AddNewCommand(
				new DelegateCommand(OnPrint, ContainsItems),
				Resources.CMD_STORE_INVENTORY_PRINT,
				Resources.CMD_STORE_INVENTORY_PRINT_TOOLTIP,
				"200",
				"print.png",
				Key.F5)
			  .AddNewCommand(
				new DelegateCommand(OnExport, ContainsItems),
				Resources.CMD_STORE_INVENTORY_EXPORT,
				Resources.CMD_STORE_INVENTORY_EXPORT_TOOLTIP,
				"200",
				"Export.png",
				Key.F6)
			  .ToList();
		}

		/// <summary>
		/// Returns a list of view items that may be loaded from any datasource.
		/// Used in initializing a Items collection.
		/// </summary>
		/// <returns></returns>
		protected override IList<StoreInventoryView> BuildItems()
		{
			// The loader is requested for the StoreInventoryView type and sorted ascending by
			// Number before the collection wraps it, so rows arrive in number order.
			IDataViewLoader loader = _storeService.GetDataLoader(typeof(StoreInventoryView));
			loader.SetSort(Order.Asc("Number"));

			// Print and export later read Items, which is this collection, so both see the rows in
			// this sort order.
			return new VirtualizingCollection<StoreInventoryView>(loader);
		}


		private void OnMark()
		{
		}

		private void OnClearMarks()
		{
		}

		private void OnPrint()
		{
			// Asks for confirmation with this prompt, then builds the report from the rows in
			// Items together with Filter.CriterionDescription.
			ReportViewer.DoPrintout("Czy na pewno chcesz wydrukować rejestr inwentaryzacji magazynu?", viewer =>
			{
				viewer
					.AddTableCodes(new StoreInventoryCodes().GetTableCodes(Items, false), Filter.CriterionDescription)
					.Generate("Magazyn - inwentaryzacja");
			}, null, true);
		}

		private void OnExport()
		{
			// Exports under the same title the printout uses.
			DoExport("Magazyn - inwentaryzacja");
		}
	}
}
