/*
 * Reads and changes a company's tasks, each method opening its own NHibernate session inside
 * HandleException with a Polish error message. Writes use one transaction that also saves an
 * EventsLog row naming the user, so a task change and its log entry commit together. A task is
 * open while ExecutionDate is null, and CloseSchedule sets it.
 */
using System;
using Ellenia.Core.Services.Model;
using NHibernate.Criterion;

namespace Ellenia.Core.Services
{
	/// <summary>
	/// The schedule of tasks (reminders).
	/// </summary>
	public abstract class CoreScheduleService : BaseManager, IScheduleService
	{
		/// <summary>
		/// Number of the company's open tasks due today or earlier.
		/// </summary>
		public int GetCurrentScheduleCount(int idCompany)
		{
			return HandleException(() =>
			{
				using (var session = SessionFactory.OpenSession())
				{
					// Counts rows only: a task dated yesterday with no ExecutionDate counts, one
					// closed today does not.
					return session.CreateCriteria<Schedule>()
						.Add(Restrictions.Eq("IdCompany", idCompany))
						.Add(Restrictions.Le("Date", DateTime.Today))
						.Add(Restrictions.IsNull("ExecutionDate"))
						.SetProjection(Projections.RowCount())
						.UniqueResult<int>();
				}
			}, "Błąd podczas odczytu danych terminarza!");
		}

		public int UpdateSchedule(Schedule schedule, int idCompany, string user)
		{
			return HandleException(() =>
			{
				using (var session = SessionFactory.OpenSession())
				using (var transaction = session.BeginTransaction())
				{
					// The company comes from the argument and overrides whatever the schedule
					// carried.
					schedule.IdCompany = idCompany;
					session.SaveOrUpdate(schedule);
					session.Save(new EventsLog(idCompany, user, "Modyfikacja zadania terminarza: " + schedule.Description));
					transaction.Commit();
					return schedule.Id;
				}
			}, "Błąd podczas zapisu danych terminarza!");
		}

		public void CloseSchedule(int id, int idCompany, string user)
		{
			HandleException(() =>
			{
				using (var session = SessionFactory.OpenSession())
				using (var transaction = session.BeginTransaction())
				{
					var schedule = session.Get<Schedule>(id);
					// The schedule loaded by Get is tracked by the session, so this change is
					// written at commit without a Save call.
					schedule.ExecutionDate = DateTime.Today;
					session.Save(new EventsLog(idCompany, user, "Wykonanie zadania terminarza: " + schedule.Description));
					transaction.Commit();
				}
			}, "Błąd podczas zapisu danych terminarza!");
		}
	}
}
