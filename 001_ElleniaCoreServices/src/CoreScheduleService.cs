using System;
using Ellenia.Core.Services.Model;
using NHibernate.Criterion;

namespace Ellenia.Core.Services
{
	/// <summary>
	/// The schedule of tasks (reminders).
	/// </summary>
	public abstract class CoreScheduleService : BaseManager
	{
		/// <summary>
		/// Number of the company's tasks due today or earlier.
		/// </summary>
		public int GetCurrentScheduleCount(int idCompany)
		{
			return HandleException(() =>
			{
				using (var session = SessionFactory.OpenSession())
				{
					return session.CreateCriteria<Schedule>()
						.Add(Restrictions.Eq("IdCompany", idCompany))
						.Add(Restrictions.Le("Date", DateTime.Today))
						.SetProjection(Projections.RowCount())
						.UniqueResult<int>();
				}
			}, "Błąd podczas odczytu danych terminarza!");
		}
	}
}
