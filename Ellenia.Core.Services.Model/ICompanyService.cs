using System.Collections.Generic;

namespace Ellenia.Core.Services.Model
{
	public interface ICompanyService
	{
		/// <summary>
		/// The main company (the first point).
		/// </summary>
		Company GetCompany(bool withUsers);

		Company GetCompany(int id, bool withUsers);

		/// <summary>
		/// All companies (points) of the database, by id.
		/// </summary>
		IList<Company> GetCompanies();
	}
}
