namespace Ellenia.Core.Services.Model
{
	public interface ICoreConfigurationService
	{
		/// <summary>
		/// The company's row of the setting, else the global one.
		/// </summary>
		Setting GetSetting(int id, int companyId);

		void UpdateSetting(Setting setting, int companyId, string user);

		void UpdateCompany(Company company, int companyId, string user);

		/// <summary>
		/// True while the company's data has not been filled in yet.
		/// </summary>
		bool ConfigurationRequired();
	}
}
