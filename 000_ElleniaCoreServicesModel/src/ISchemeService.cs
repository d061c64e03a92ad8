using Ellenia.Core.Services.Model.Config;

namespace Ellenia.Core.Services.Model
{
	public interface ISchemeService
	{
		/// <summary>
		/// Saves the scheme, or a copy of it when duplicate is set, and returns its id.
		/// </summary>
		int UpdateScheme(Scheme scheme, bool duplicate, int companyId, string user);

		void DeleteScheme(int id, int companyId, string user);
	}
}
