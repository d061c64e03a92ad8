namespace Ellenia.Core.Services.Model
{
	/// <summary>
	/// Where a registry shows the details of the selected row (setting 208).
	/// </summary>
	public enum RegistryShowDetails
	{
		None = 0,
		Bottom = 1,
		Right = 2
	}
}
