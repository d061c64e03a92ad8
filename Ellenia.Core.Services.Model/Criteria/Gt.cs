/*
 * Serializable property-and-value criterion that Expression.Gt creates; it adds no members.
 */
using System;

namespace Ellenia.Core.Services.Model.Criteria
{
	[Serializable]
	public class Gt : SimpleExpression
	{
		public Gt(string propertyName, object value) : base(propertyName, value)
		{
		}
	}
}
