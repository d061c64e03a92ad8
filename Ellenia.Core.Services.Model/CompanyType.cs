namespace Ellenia.Core.Services.Model
{
	/// <summary>
	/// Kind of a company (Company.Type).
	/// </summary>
	public enum CompanyType
	{
		None = 0,
		Shelter = 1
	}
}
