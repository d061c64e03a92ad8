/*
 * SubQuery variant adding no members; its class alone selects the kind of subquery test.
 */
using System;
using System.Collections.Generic;

namespace Ellenia.Core.Services.Model.Criteria
{
	[Serializable]
	public class SubExists : SubQuery
	{
		public SubExists(Type type, string property, string detachedProperty, IList<ICriterion> criterions)
			: base(type, property, detachedProperty, criterions)
		{
		}
	}
}
