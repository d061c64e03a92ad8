/*
 * Property-only criterion; MultiLike ors it with IsNull when the search has no words.
 */
using System;

namespace Ellenia.Core.Services.Model.Criteria
{
	[Serializable]
	public class IsNotNull : ICriterion
	{
		public IsNotNull(string propertyName)
		{
			PropertyName = propertyName;
		}

		public string PropertyName { get; private set; }
	}
}
