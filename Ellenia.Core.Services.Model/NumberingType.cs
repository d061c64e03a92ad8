namespace Ellenia.Core.Services.Model
{
	/// <summary>
	/// How document numbers run: counted anew each year, each month, or in one sequence.
	/// </summary>
	public enum NumberingType
	{
		byYear = 0,
		byMonth = 1,
		bySequence = 2,
		Sequence = bySequence
	}
}
