/*
 * Serializable property-and-value criterion that Expression.Lt creates; it adds no members.
 */
using System;

namespace Ellenia.Core.Services.Model.Criteria
{
	[Serializable]
	public class Lt : SimpleExpression
	{
		public Lt(string propertyName, object value) : base(propertyName, value)
		{
		}
	}
}
