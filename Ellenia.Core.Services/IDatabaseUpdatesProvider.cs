using System.Collections.Generic;

namespace Ellenia.Core.Services
{
	/// <summary>
	/// Gives the update scripts of a module that the database has not applied yet; with a
	/// viewsVersion also the scripts of its views.
	/// </summary>
	public interface IDatabaseUpdatesProvider
	{
		IList<UpdateInfo> GetUpdates(string[] appliedUpdates, string viewsVersion);
	}
}
