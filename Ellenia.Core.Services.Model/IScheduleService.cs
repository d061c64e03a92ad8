namespace Ellenia.Core.Services.Model
{
	/// <summary>
	/// The schedule of tasks; its lists read ScheduleView through GetDataLoader.
	/// </summary>
	public interface IScheduleService : IDataLoaderService
	{
		/// <summary>
		/// Number of the company's open tasks dated today or earlier.
		/// </summary>
		int GetCurrentScheduleCount(int idCompany);

		/// <summary>
		/// Saves a new or changed task and returns its id.
		/// </summary>
		int UpdateSchedule(Schedule schedule, int idCompany, string user);

		/// <summary>
		/// Marks the task done today.
		/// </summary>
		void CloseSchedule(int id, int idCompany, string user);
	}
}
