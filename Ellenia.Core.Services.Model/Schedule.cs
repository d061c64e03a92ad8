using System;

namespace Ellenia.Core.Services.Model
{
	/// <summary>
	/// A task of the schedule (reminder): ActionId 101 due vaccinations, 102 adoption controls;
	/// IdContract is the animal the task was set for.
	/// </summary>
	[Serializable]
	public class Schedule
	{
		public int Id { get; set; }

		public int IdCompany { get; set; }

		public int ActionId { get; set; }

		public DateTime ActionDate { get; set; }

		public DateTime Date { get; set; }

		public string Description { get; set; }

		public string Filter { get; set; }

		public int? IdContract { get; set; }

		/// <summary>
		/// When the task was done; null while it is open.
		/// </summary>
		public DateTime? ExecutionDate { get; set; }
	}
}
