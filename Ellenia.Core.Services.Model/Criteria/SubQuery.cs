using System;
using System.Collections.Generic;

namespace Ellenia.Core.Services.Model.Criteria
{
	/// <summary>
	/// Subquery over Type filtered by Criterions; Property of the outer query is matched with
	/// DetachedProperty of the subquery.
	/// </summary>
	[Serializable]
	public abstract class SubQuery : ICriterion
	{
		protected SubQuery(Type type, string property, string detachedProperty, IList<ICriterion> criterions)
		{
			Type = type;
			Property = property;
			DetachedProperty = detachedProperty;
			Criterions = criterions ?? new List<ICriterion>();
		}

		public Type Type { get; private set; }

		public string Property { get; private set; }

		public string DetachedProperty { get; private set; }

		public IList<ICriterion> Criterions { get; private set; }
	}
}
