/*
 * List view model pairing InvoicesFilterModel with InvoiceView rows; it overrides nothing, so item
 * loading, filtering and commands are inherited from FilteredListViewModel.
 */
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Gui.Model.Common;
using Ellenia.Shelter.Services.Model.Cash;
using Ellenia.Shelter.Services.Model;

namespace Ellenia.Shelter.Gui.Model
{
	public class InvoicesViewModel : FilteredListViewModel<InvoicesFilterModel, InvoiceView>
	{
		public InvoicesViewModel()
		{
		}
	}
}
