/*
 * Property-only criterion, the counterpart of IsNotNull, created by Expression.IsNull.
 */
using System;

namespace Ellenia.Core.Services.Model.Criteria
{
	[Serializable]
	public class IsNull : ICriterion
	{
		public IsNull(string propertyName)
		{
			PropertyName = propertyName;
		}

		public string PropertyName { get; private set; }
	}
}
