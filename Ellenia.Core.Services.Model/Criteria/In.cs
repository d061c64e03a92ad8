/*
 * Serializable criterion pairing a property name with a collection of values, as built by
 * Expression.In.
 */
using System;
using System.Collections;

namespace Ellenia.Core.Services.Model.Criteria
{
	[Serializable]
	public class In : ICriterion
	{
		public In(string propertyName, ICollection values)
		{
			PropertyName = propertyName;
			Values = values;
		}

		public string PropertyName { get; private set; }

		public ICollection Values { get; private set; }
	}
}
