namespace Ellenia.Core.Services.Model
{
	/// <summary>
	/// Tasks of the schedule that the program writes itself (Schedule.ActionId).
	/// </summary>
	public enum ScheduleAction
	{
		OutputWithMandatoryVaccination = 101,
		OutputWithMandatoryAdoptionControl = 102
	}
}
