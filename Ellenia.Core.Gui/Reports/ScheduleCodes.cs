using System.Collections.Generic;
using Ellenia.Core.Services.Model;

namespace Ellenia.Core.Service.Model.Reports
{
	/// <summary>
	/// A task of the schedule under the prefix "term": when it is due, what it is, when it was
	/// written and when done.
	/// </summary>
	public class ScheduleCodes : Codes<ScheduleView>
	{
		public ScheduleCodes()
			: base("term")
		{
		}

		protected override IDictionary<string, object> GetCodes(ScheduleView item)
		{
			return new Dictionary<string, object>
				{
					{"data", item.Date},
					{"rodzaj", Kind(item.ActionId)},
					{"opis", item.Description},
					{"data_wpisu", item.ActionDate},
					{"data_wykonania", item.ExecutionDate}
				};
		}

		private static string Kind(int? actionId)
		{
			switch (actionId)
			{
				case (int)ScheduleAction.OutputWithMandatoryVaccination:
					return "Szczepienie obowiązkowe";
				case (int)ScheduleAction.OutputWithMandatoryAdoptionControl:
					return "Kontrola poadopcyjna";
				default:
					return "Zadanie";
			}
		}
	}
}
