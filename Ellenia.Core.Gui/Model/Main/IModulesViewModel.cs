using System;
using Ellenia.Core.Gui.Model.Base;

namespace Ellenia.Core.Gui.Model
{
	/// <summary>
	/// The modules of the main window as other screens reach them.
	/// </summary>
	public interface IModulesViewModel
	{
		/// <summary>
		/// Opens the screen of type T, prepared by init before it is shown; null when the user may
		/// not open it.
		/// </summary>
		T ShowModule<T>(Action<T> init) where T : ModuleViewModel;
	}
}
