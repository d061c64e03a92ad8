/*
 * Serializable criterion holding two conditions; MultiLike folds its alternatives into nested Or
 * nodes.
 */
using System;

namespace Ellenia.Core.Services.Model.Criteria
{
	[Serializable]
	public class Or : ICriterion
	{
		public Or(ICriterion lhs, ICriterion rhs)
		{
			Lhs = lhs;
			Rhs = rhs;
		}

		public ICriterion Lhs { get; private set; }

		public ICriterion Rhs { get; private set; }
	}
}
