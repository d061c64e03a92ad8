using Ellenia.Core.Services.Model;

namespace Ellenia.Core.Gui.Model.Config
{
	/// <summary>
	/// What the program does for the settings module: edits its dictionaries, which the module
	/// lists as settings, and forgets the settings it keeps once one has changed.
	/// </summary>
	public interface ISettingsHelper
	{
		/// <summary>
		/// Opens the editor of the dictionary the setting stands for; true when it was saved.
		/// </summary>
		bool ShowUpdate(Setting setting);

		/// <summary>
		/// Called after the setting was saved.
		/// </summary>
		void Refresh(Setting setting);
	}
}
