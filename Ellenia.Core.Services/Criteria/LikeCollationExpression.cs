using NHibernate.Criterion;

namespace Ellenia.Core.Services.Criteria
{
	/// <summary>
	/// LIKE for text search that ignores letter case; the caller gives the wildcards.
	/// </summary>
	public class LikeCollationExpression : LikeExpression
	{
		public LikeCollationExpression(string propertyName, string value)
			: base(propertyName, value, MatchMode.Exact, null, true)
		{
		}
	}
}
