using System.Collections.Generic;
using Ellenia.Core.Gui.Collections;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Services.Model;
using Ellenia.Core.Services.Model.Criteria;

namespace Ellenia.Core.Gui.Model
{
	/// <summary>
	/// The module of the events log: what users changed, newest first, filtered by date and text.
	/// </summary>
	public class LogsViewModel : FilteredListViewModel<LogsFilterModel, EventsLog>
	{
		/// <summary>
		/// The log is read page by page through a data loader of the users' service, which
		/// writes it.
		/// </summary>
		protected override IList<EventsLog> BuildItems()
		{
			var loader = ServiceLocator.GetService<IUserService>().GetDataLoader(typeof(EventsLog));
			loader.SetSort(new List<Order> { new Order("Date", false), new Order("Id", false) });
			return new VirtualizingCollection<EventsLog>(loader, 100);
		}
	}
}
