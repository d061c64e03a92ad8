using System;

namespace Ellenia.Core.Services.Model.Criteria
{
	/// <summary>
	/// Property compared with a value; a dotted name such as "Customer.Name" filters on a joined entity.
	/// </summary>
	[Serializable]
	public abstract class SimpleExpression : ICriterion
	{
		protected SimpleExpression(string propertyName, object value)
		{
			PropertyName = propertyName;
			Value = value;
		}

		public string PropertyName { get; private set; }

		public object Value { get; private set; }
	}
}
