namespace Ellenia.Core.Services.Model
{
	/// <summary>
	/// Tells DataViewLoader.BuildFilterCriteria whether it builds a list or a count query.
	/// </summary>
	public enum CrtieriaType
	{
		List,
		Count
	}
}
