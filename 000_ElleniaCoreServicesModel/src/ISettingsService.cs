namespace Ellenia.Core.Services.Model
{
	public interface ISettingsService
	{
		/// <summary>
		/// The company's row of the setting, else the global one.
		/// </summary>
		Setting GetSetting(int id, int companyId);

		/// <summary>
		/// Stores the setting for the company, or globally for company 0.
		/// </summary>
		void UpdateSetting(Setting setting, int companyId, string user);
	}
}
