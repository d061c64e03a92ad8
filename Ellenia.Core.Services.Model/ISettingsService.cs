using System.Collections.Generic;

namespace Ellenia.Core.Services.Model
{
	public interface ISettingsService
	{
		/// <summary>
		/// Every stored setting, one row an id: the company's where it has one, else the global.
		/// </summary>
		IList<Setting> GetAllSettings(int companyId);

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
