using System;

namespace Ellenia.Core.Services.Model
{
	/// <summary>
	/// A row of the schedule as the lists show it: ActionId is null for a task added by hand,
	/// ExecutionDate null while the task is open.
	/// </summary>
	[Serializable]
	public class ScheduleView
	{
		public int Id { get; set; }

		public int IdCompany { get; set; }

		/// <summary>
		/// The animal the task was set for, if any.
		/// </summary>
		public int? IdContract { get; set; }

		public int? ActionId { get; set; }

		/// <summary>
		/// When the task was written.
		/// </summary>
		public DateTime ActionDate { get; set; }

		/// <summary>
		/// When the task is due.
		/// </summary>
		public DateTime Date { get; set; }

		public string Description { get; set; }

		/// <summary>
		/// What the task's module filters by, e.g. the last due date of a vaccination reminder.
		/// </summary>
		public string Filter { get; set; }

		public DateTime? ExecutionDate { get; set; }
	}
}
