/*
 * Rebuilds a tree of the program's criterion objects as NHibernate criteria. It tests the runtime
 * type of each node in a fixed order and calls the matching Restrictions or Subqueries factory.
 * Leaf nodes map one to one, and compound nodes call Create on their children first. The subquery
 * kinds build a DetachedCriteria of another mapped type, whose inner filters also go through
 * Create. A second overload maps a sort entry to an NHibernate Order.
 */
using System;
using System.Linq.Expressions;
using Ellenia.Core.Services.Criteria;
using NHibernate.Criterion;
using Ellenia.Core.Services.Model.Criteria;
using Restrictions = NHibernate.Criterion.Restrictions;
using Projections = NHibernate.Criterion.Projections;

namespace Ellenia.Core.Services
{
	/// <summary>
	/// Translates the program's own criterion objects into NHibernate criteria; And, Or, Not and
	/// the subquery types recurse through Create, so nested trees of any depth are rebuilt.
	/// </summary>
	public class CriteriaBuilder
	{
		public static NHibernate.Criterion.ICriterion Create(Ellenia.Core.Services.Model.Criteria.ICriterion c)
		{
			#region SimpleExpression

			// A SimpleExpression of any kind not tested below leaves this block without returning.
			// The remaining branches hang off this if as else-ifs, so such a node goes straight to
			// the exception at the end.
			if(c is Ellenia.Core.Services.Model.Criteria.SimpleExpression)
			{
				var simple = c as Ellenia.Core.Services.Model.Criteria.SimpleExpression;
				if(c is Eq)
				{
					return Restrictions.Eq(simple.PropertyName, simple.Value);
				}
				if(c is Ge)
				{
					return Restrictions.Ge(simple.PropertyName, simple.Value);
				}
				if(c is Gt)
				{
					return Restrictions.Gt(simple.PropertyName, simple.Value);
				}
				if(c is Le)
				{
					return Restrictions.Le(simple.PropertyName, simple.Value);
				}
				if(c is Lt)
				{
					return Restrictions.Lt(simple.PropertyName, simple.Value);
				}
				// String values go through LikeCollationExpression; any other value type falls
				// back to the plain NHibernate Like.
				if(c is Ellenia.Core.Services.Model.Criteria.Like)
				{
					if(simple.Value is string)
					{
						return new LikeCollationExpression(simple.PropertyName, simple.Value.ToString());
					}
					else
					{
						return Restrictions.Like(simple.PropertyName, simple.Value);
					}
				}
				
			}

			#endregion

			#region And, Or, In, Not

			else if (c is Ellenia.Core.Services.Model.Criteria.Or)
			{
				var or = c as Ellenia.Core.Services.Model.Criteria.Or;
				// Both sides are translated first, so a nested Or of And nodes is rebuilt
				// bottom-up; a null side reaches the final exception.
				return Restrictions.Or(Create(or.Lhs), Create(or.Rhs));
			}
			else if (c is Ellenia.Core.Services.Model.Criteria.And)
			{
				var and = c as Ellenia.Core.Services.Model.Criteria.And;
				return Restrictions.And(Create(and.Lhs), Create(and.Rhs));
			}
			else if (c is Ellenia.Core.Services.Model.Criteria.In)
			{
				var @in = c as Ellenia.Core.Services.Model.Criteria.In;
				// The Values collection is passed to NHibernate unchanged and becomes the SQL IN
				// list.
				return Restrictions.In(@in.PropertyName, @in.Values);
			}
			else if (c is Ellenia.Core.Services.Model.Criteria.Not)
			{
				return Restrictions.Not(Create((c as Ellenia.Core.Services.Model.Criteria.Not).Expression));
			}
			else if (c is Ellenia.Core.Services.Model.Criteria.IsNotNull)
			{
				return Restrictions.IsNotNull((c as Ellenia.Core.Services.Model.Criteria.IsNotNull).PropertyName);
			}
			else if (c is Ellenia.Core.Services.Model.Criteria.IsNull)
			{
				return Restrictions.IsNull((c as Ellenia.Core.Services.Model.Criteria.IsNull).PropertyName);
			}

			#endregion

			#region Sub queries
			
			else if (c is Ellenia.Core.Services.Model.Criteria.SubIn)
			{
				var sub = c as Ellenia.Core.Services.Model.Criteria.SubIn;

				// The subquery has no alias and no link to the outer query, so it is evaluated on
				// its own; each inner criterion is ANDed into it.
				var detached = DetachedCriteria.For(sub.Type);
				foreach (Ellenia.Core.Services.Model.Criteria.ICriterion ctrn in sub.Criterions)
				{
					detached.Add(Create(ctrn));
				}
				// The projection makes the subquery select DetachedProperty, the column the IN
				// test compares against the outer Property.
				detached.SetProjection(Property.ForName(sub.DetachedProperty));

				return Subqueries.PropertyIn(sub.Property, detached);
			}
			else if (c is Ellenia.Core.Services.Model.Criteria.SubNotIn)
			{
				// Built exactly like SubIn; only the final NOT IN test differs.
				var sub = c as Ellenia.Core.Services.Model.Criteria.SubNotIn;
				var detached = DetachedCriteria.For(sub.Type);
				foreach (Ellenia.Core.Services.Model.Criteria.ICriterion ctrn in sub.Criterions)
				{
					detached.Add(Create(ctrn));
				}
				detached.SetProjection(Property.ForName(sub.DetachedProperty));

				return Subqueries.PropertyNotIn(sub.Property, detached);
			}
			else if (c is Ellenia.Core.Services.Model.Criteria.SubExists)
			{
				var sub = c as Ellenia.Core.Services.Model.Criteria.SubExists;
				// The subquery is aliased "subquery" and joined to "query." + Property, so it only
				// works when the outer criteria was created with the alias "query", as
				// DataViewLoader does.
				var detached = DetachedCriteria.For(sub.Type, "subquery");
				// This equality ties each subquery row to the current outer row, e.g. Property Id
				// and DetachedProperty OrderId give query.Id = subquery.OrderId.
				detached.Add(Restrictions.EqProperty("query." + sub.Property, "subquery." + sub.DetachedProperty));
				foreach (Ellenia.Core.Services.Model.Criteria.ICriterion ctrn in sub.Criterions)
				{
					detached.Add(Create(ctrn));
				}
				detached.SetProjection(Property.ForName(sub.DetachedProperty));

				return Subqueries.Exists(detached);
			}
			else if (c is Ellenia.Core.Services.Model.Criteria.SubNotExists)
			{
				var sub = c as Ellenia.Core.Services.Model.Criteria.SubNotExists;
				// Mirrors SubExists, including its dependence on the outer alias "query", and
				// differs only in using NOT EXISTS.
				var detached = DetachedCriteria.For(sub.Type, "subquery");
				detached.Add(Restrictions.EqProperty("query." + sub.Property, "subquery." + sub.DetachedProperty));
				foreach (Ellenia.Core.Services.Model.Criteria.ICriterion ctrn in sub.Criterions)
				{
					detached.Add(Create(ctrn));
				}
				detached.SetProjection(Property.ForName(sub.DetachedProperty));

				return Subqueries.NotExists(detached);
			}
			#endregion
			// Reached for null and for any criterion type not handled above.
			throw new Exception("Invalid criterion type");
		}

		/// <summary>
		/// Ascending true gives ascending order and false gives descending; the property name is
		/// passed to NHibernate as given.
		/// </summary>
		public static NHibernate.Criterion.Order Create(Ellenia.Core.Services.Model.Criteria.Order o)
		{
			return new NHibernate.Criterion.Order(o.PropertyName, o.Ascending);
		}
	}
}
