using System.Collections.ObjectModel;
using Ellenia.Core.Gui.Model.Base;

namespace Ellenia.Core.Gui.Model
{
	/// <summary>
	/// A tab of the customers module with the details of the selected customer; its commands are
	/// shown among the module's while the tab is selected.
	/// </summary>
	public interface ICustomerDetailsViewModel
	{
		string Title { get; }

		ObservableCollection<ModuleCommand> Commands { get; }

		/// <summary>
		/// The user may see the tab.
		/// </summary>
		bool Visible { get; }

		/// <summary>
		/// The tab has a filter that the user may show or hide.
		/// </summary>
		bool FilterButtonVisible { get; }

		/// <summary>
		/// Shows the details of the customer (0: of none).
		/// </summary>
		void SetCustomer(int customerId);

		/// <summary>
		/// The user showed or hid the tab's filter.
		/// </summary>
		void OnFilterVisibleChanged();
	}
}
