using System.Collections.Generic;
using System.Linq;

namespace Ellenia.Core.Gui.Model
{
	/// <summary>
	/// A setting of the program as the settings module shows it: its id (of the settings row), group,
	/// name, kind, the value it has while no row is stored and, for a choice, the stored values
	/// with their names.
	/// </summary>
	public class SettingDefinition
	{
		public SettingDefinition(int id, string group, string name, SettingKind kind, string defaultValue = null, IList<KeyValuePair<string, string>> choices = null)
		{
			Id = id;
			Group = group;
			Name = name;
			Kind = kind;
			DefaultValue = defaultValue ?? (kind == SettingKind.Flag || kind == SettingKind.Number ? "0" : "");
			Choices = choices ?? new List<KeyValuePair<string, string>>();
		}

		public int Id { get; private set; }

		public string Group { get; private set; }

		public string Name { get; private set; }

		public SettingKind Kind { get; private set; }

		public string DefaultValue { get; private set; }

		public IList<KeyValuePair<string, string>> Choices { get; private set; }

		/// <summary>
		/// The value in words: "tak"/"nie" for a flag, the name of a choice.
		/// </summary>
		public string Describe(string value)
		{
			switch (Kind)
			{
				case SettingKind.Flag:
					return IsSet(value) ? "tak" : "nie";
				case SettingKind.Choice:
					var choice = Choices.FirstOrDefault(x => x.Key == value);
					return choice.Key != null ? choice.Value : value;
				case SettingKind.Dictionary:
					return "(słownik)";
				default:
					return value;
			}
		}

		public static bool IsSet(string value)
		{
			return value == "1" || string.Equals(value, "true", System.StringComparison.OrdinalIgnoreCase);
		}
	}
}
