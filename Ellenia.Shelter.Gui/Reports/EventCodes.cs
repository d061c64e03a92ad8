/*
 * Builds the values for one Event under a prefix chosen from three constants, with ALL_EVENTS as
 * the default. Besides the date, time, text and number, it names the users involved by looking
 * them up by id in Global lists.
 */
using System.Collections.Generic;
using System.Linq;
using Ellenia.Core.Service.Model.Reports;
using Ellenia.Shelter.Gui.Model;
using Ellenia.Shelter.Services.Model.Events;

namespace Ellenia.Shelter.Gui.Reports
{
	public class EventCodes : Codes<Event>
	{
		public const string ALL_EVENTS = "op";
		public const string INPUT_OUTPUTS_EVENTS = "op2";
		public const string WITHOUT_WALKS = "op3";

		public EventCodes(string prefix = ALL_EVENTS) : base(prefix)
		{
		}

		protected override IDictionary<string, object> GetCodes(Event item)
		{
			var codes = new Dictionary<string, object>
				       {
					       {"data", item.Date},
					       {"czas", item.Time?.ToShortTimeString()},
					       {"opis", item.ToString()},
					       {"typ", item.Operation},
						   {"numer", item.Number},
					       {"prac", GetUserName(item)},
					       {"prac1", GetUser1Name(item)},
				       };
			return codes;
		}

		private string GetUserName(Event item)
		{
			return Global.Users.FirstOrDefault(x => x.Id == item.IdUser)?.Name;

		}

		/// <summary>
		/// Checks for Vaccination, Cure and Walk in turn and returns the name for that type's
		/// IdUser1. Walks are looked up in UsersAndVolunteers instead of Users, and any other event
		/// falls back to the main user name from GetUserName.
		/// </summary>
		private string GetUser1Name(Event item)
		{
			{
				var vaccination = item as Vaccination;
				if (vaccination != null)
					return Global.Users.FirstOrDefault(x => x.Id == vaccination.IdUser1)?.Name;

			}
			{
				var cure = item as Cure;
				if (cure != null)
					return Global.Users.FirstOrDefault(x => x.Id == cure.IdUser1)?.Name;

			}
			{
				var walk = item as Walk;
				if (walk != null)
					return Global.UsersAndVolunteers.FirstOrDefault(x => x.Id == walk.IdUser1)?.Name;

			}

			return GetUserName(item);

		}
	}

}
