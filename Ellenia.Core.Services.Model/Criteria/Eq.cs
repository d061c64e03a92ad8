/*
 * Serializable property-and-value criterion that Expression.Eq creates; it adds no members.
 */
using System;

namespace Ellenia.Core.Services.Model.Criteria
{
	[Serializable]
	public class Eq : SimpleExpression
	{
		public Eq(string propertyName, object value) : base(propertyName, value)
		{
		}
	}
}
