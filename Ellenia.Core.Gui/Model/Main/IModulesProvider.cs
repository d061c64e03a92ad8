using System.Collections.Generic;

namespace Ellenia.Core.Gui.Model
{
	/// <summary>
	/// The program's modules: a reduced set for the service account (emergency mode) and the full one.
	/// </summary>
	public interface IModulesProvider
	{
		IList<Module> GetEmergencyModules();

		IList<Module> GetStandardModules();
	}
}
