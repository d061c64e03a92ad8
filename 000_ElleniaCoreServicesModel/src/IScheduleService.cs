namespace Ellenia.Core.Services.Model
{
	public interface IScheduleService
	{
		/// <summary>
		/// Number of the company's tasks dated today or earlier.
		/// </summary>
		int GetCurrentScheduleCount(int idCompany);
	}
}
