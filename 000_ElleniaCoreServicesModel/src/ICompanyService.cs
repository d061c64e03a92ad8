namespace Ellenia.Core.Services.Model
{
	public interface ICompanyService
	{
		/// <summary>
		/// The main company (the first point).
		/// </summary>
		Company GetCompany(bool withUsers);

		Company GetCompany(int id, bool withUsers);
	}
}
