/*
 * SubQuery variant that adds nothing; the base turns a null criterion list into empty.
 */
using System;
using System.Collections.Generic;

namespace Ellenia.Core.Services.Model.Criteria
{
	[Serializable]
	public class SubNotIn : SubQuery
	{
		public SubNotIn(Type type, string property, string detachedProperty, IList<ICriterion> criterions)
			: base(type, property, detachedProperty, criterions)
		{
		}
	}
}
