using System;

namespace Ellenia.Core.Services.Model
{
	/// <summary>
	/// Entry of the log of changes made by users.
	/// </summary>
	[Serializable]
	public class EventsLog
	{
		public EventsLog()
		{
		}

		public EventsLog(int idCompany, string user, string description)
		{
			IdCompany = idCompany;
			User = user;
			Description = description;
			Date = DateTime.Now;
		}

		public int Id { get; set; }

		public int IdCompany { get; set; }

		public DateTime Date { get; set; }

		public string User { get; set; }

		public string Description { get; set; }
	}
}
