using System.Collections;
using System.Linq;

namespace Ellenia.Core.Services.Model.Criteria
{
	/// <summary>
	/// Factory of criteria.
	/// </summary>
	public static class Expression
	{
		public static SimpleExpression Eq(string propertyName, object value) { return new Eq(propertyName, value); }

		public static SimpleExpression Ge(string propertyName, object value) { return new Ge(propertyName, value); }

		public static SimpleExpression Gt(string propertyName, object value) { return new Gt(propertyName, value); }

		public static SimpleExpression Le(string propertyName, object value) { return new Le(propertyName, value); }

		public static SimpleExpression Lt(string propertyName, object value) { return new Lt(propertyName, value); }

		public static SimpleExpression Like(string propertyName, object value) { return new Like(propertyName, value); }

		public static ICriterion In(string propertyName, ICollection values) { return new In(propertyName, values); }

		public static ICriterion IsNull(string propertyName) { return new IsNull(propertyName); }

		public static ICriterion IsNotNull(string propertyName) { return new IsNotNull(propertyName); }

		public static ICriterion And(ICriterion lhs, ICriterion rhs) { return new And(lhs, rhs); }

		public static ICriterion Or(ICriterion lhs, ICriterion rhs) { return new Or(lhs, rhs); }

		public static ICriterion Not(ICriterion expression) { return new Not(expression); }

		/// <summary>
		/// Alternatives separated by "|" are joined with Or; within one alternative every word must
		/// occur somewhere in the value, e.g. "ala kot|pies" gives (%ala% and %kot%) or %pies%. A text
		/// with no words adds no condition.
		/// </summary>
		public static ICriterion MultiLike(string propertyName, string text)
		{
			return text.Split('|')
				.Select(x => x.Split(new[] { ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries))
				.Where(x => x.Length > 0)
				.Select(words => words.Select(w => (ICriterion)Like(propertyName, "%" + w + "%")).Aggregate(And))
				.DefaultIfEmpty(Or(IsNull(propertyName), IsNotNull(propertyName)))
				.Aggregate(Or);
		}
	}
}
