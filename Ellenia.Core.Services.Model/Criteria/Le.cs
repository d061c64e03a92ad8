/*
 * Serializable property-and-value criterion that Expression.Le creates; it adds no members.
 */
using System;

namespace Ellenia.Core.Services.Model.Criteria
{
	[Serializable]
	public class Le : SimpleExpression
	{
		public Le(string propertyName, object value) : base(propertyName, value)
		{
		}
	}
}
