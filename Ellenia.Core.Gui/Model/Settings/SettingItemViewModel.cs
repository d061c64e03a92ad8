using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Services.Model;

namespace Ellenia.Core.Gui.Model
{
	/// <summary>
	/// A row of the settings module: the setting's name in its group and its value in words.
	/// </summary>
	public class SettingItemViewModel : ViewModel
	{
		public SettingItemViewModel(SettingDefinition definition, Setting setting)
		{
			Definition = definition;
			Setting = setting;
		}

		public SettingDefinition Definition { get; private set; }

		/// <summary>
		/// The stored row, or a new one holding the default value.
		/// </summary>
		public Setting Setting { get; private set; }

		public string Group
		{
			get { return Definition.Group; }
		}

		public string Name
		{
			get { return Definition.Name; }
		}

		public string ValueDesc
		{
			get { return Definition.Describe(Setting.Value); }
		}
	}
}
