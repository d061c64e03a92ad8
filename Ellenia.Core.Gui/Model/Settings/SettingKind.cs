namespace Ellenia.Core.Gui.Model
{
	/// <summary>
	/// How a setting is edited: a flag ("1"/"0"), a text, a whole number, one of its choices,
	/// or a dictionary of the program opened by ISettingsHelper.ShowUpdate.
	/// </summary>
	public enum SettingKind
	{
		Flag,
		Text,
		Number,
		Choice,
		Dictionary
	}
}
