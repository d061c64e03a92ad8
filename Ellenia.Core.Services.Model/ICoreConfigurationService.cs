namespace Ellenia.Core.Services.Model
{
	public interface ICoreConfigurationService
	{
		void UpdateCompany(Company company, int companyId, string user);

		/// <summary>
		/// True while the company's data has not been filled in yet.
		/// </summary>
		bool ConfigurationRequired();
	}
}
