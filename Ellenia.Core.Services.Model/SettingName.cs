namespace Ellenia.Core.Services.Model
{
	/// <summary>
	/// Ids of settings rows read one by one.
	/// </summary>
	public static class SettingName
	{
		/// <summary>Colour theme of the main window (CoreSettings.ColorScheme).</summary>
		public const int ColorTheme = 203;
	}
}
