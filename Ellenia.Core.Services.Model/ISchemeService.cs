using System.Collections.Generic;
using Ellenia.Core.Services.Model.Config;

namespace Ellenia.Core.Services.Model
{
	public interface ISchemeService
	{
		/// <summary>
		/// Schemes of the type (Scheme.Type) of the company and the global ones, by name.
		/// </summary>
		IList<Scheme> GetSchemes(int type, int companyId);

		/// <summary>
		/// Saves the scheme, or a copy of it when duplicate is set, and returns its id.
		/// </summary>
		int UpdateScheme(Scheme scheme, bool duplicate, int companyId, string user);

		void DeleteScheme(int id, int companyId, string user);
	}
}
