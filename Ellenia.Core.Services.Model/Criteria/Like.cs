/*
 * Property-and-value criterion; Expression.MultiLike gives it values such as "%kot%".
 */
using System;

namespace Ellenia.Core.Services.Model.Criteria
{
	[Serializable]
	public class Like : SimpleExpression
	{
		public Like(string propertyName, object value) : base(propertyName, value)
		{
		}
	}
}
