/*
 * Serializable property-and-value criterion that Expression.Ge creates; it adds no members.
 */
using System;

namespace Ellenia.Core.Services.Model.Criteria
{
	[Serializable]
	public class Ge : SimpleExpression
	{
		public Ge(string propertyName, object value) : base(propertyName, value)
		{
		}
	}
}
