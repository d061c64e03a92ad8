/*
 * Serializable criterion wrapping a single condition, as Expression.Not creates it.
 */
using System;

namespace Ellenia.Core.Services.Model.Criteria
{
	[Serializable]
	public class Not : ICriterion
	{
		public Not(ICriterion expression)
		{
			Expression = expression;
		}

		public ICriterion Expression { get; private set; }
	}
}
