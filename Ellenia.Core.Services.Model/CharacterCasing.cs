namespace Ellenia.Core.Services.Model
{
	/// <summary>
	/// Letter case applied to typed names (setting 215).
	/// </summary>
	public enum CharacterCasing
	{
		Normal = 0,
		Lower = 1,
		Upper = 2
	}
}
