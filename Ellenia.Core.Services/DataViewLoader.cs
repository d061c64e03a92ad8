/*
 * Holds a mapped type, a filter list and a sort list between calls and runs them as NHibernate
 * criteria queries. Callers set the type through a constructor or SetDataType, then the filters
 * and sorts, then ask for a count, a page of rows or one row by id. Each of these calls opens its
 * own session from the factory and disposes it before returning. BuildFilterCriteria sends every
 * filter through CriteriaBuilder. Simple expressions on a dotted property become filters on a
 * joined sub-criteria, via SubCriterionClone.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using System.Linq;
using Ellenia.Core.Services.Model;
using Ellenia.Core.Services.Model.Criteria;
using Criteria_Expression=Ellenia.Core.Services.Model.Criteria.Expression;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Remoting.Services;
using NHibernate.Criterion;
using NHibernate;

namespace Ellenia.Core.Services
{
	/// <summary>
	/// Loads records of one mapped type with the stored filter, sort and paging; each load opens
	/// and disposes its own session.
	/// </summary>
	[Serializable]
	public class DataViewLoader : MarshalByRefObject, IDataViewLoader
	{
		/// <summary>
		/// Null after the constructors that take no type, until SetDataType is called; every load
		/// and count queries this type.
		/// </summary>
		private Type _dataType;

		/// <summary>
		/// Null means no ORDER BY. The setters keep the caller's list reference, so later edits to
		/// that list change later loads.
		/// </summary>
		private IList<Ellenia.Core.Services.Model.Criteria.Order> _sortOrder;
		/// <summary>
		/// Null means no filtering; the entries are combined with AND because each is added to the
		/// criteria separately.
		/// </summary>
		private IList<Ellenia.Core.Services.Model.Criteria.ICriterion> _filterCriteria;

		protected ISessionFactory SessionFactory;

		public DataViewLoader() {
			SessionFactory = DbSession.GetSessionFactory();
		}

		public DataViewLoader(ISessionFactory sessionFactory) {
			SessionFactory = sessionFactory;
		}

		// constructors
		public DataViewLoader(Type dataType) {
			_dataType = dataType;
			SessionFactory = DbSession.GetSessionFactory();
		}

		public DataViewLoader(Type dataType, ISessionFactory sessionFactory) {
			SessionFactory = sessionFactory;
			_dataType = dataType;
		}

		public override System.Runtime.Remoting.ObjRef CreateObjRef(Type requestedType) {
			return base.CreateObjRef(requestedType);
		}

		public override object InitializeLifetimeService()
		{
			// A zero initial lease time gives this remoted object an infinite lease, so the
			// remoting host never collects it while the lease is in its initial state.
			ILease lease = (ILease) base.InitializeLifetimeService();
			// Lease settings may be changed only while the lease is still in its initial state,
			// hence the check.
			if (lease.CurrentState == LeaseState.Initial)
			{
				lease.InitialLeaseTime = TimeSpan.Zero;
			}
			return lease;
		}

		// helpers
		protected virtual ICriteria BuildFilterCriteria(Ellenia.Core.Services.Model.CrtieriaType op, IList<Ellenia.Core.Services.Model.Criteria.ICriterion> filterCriteria, ICriteria criteria)
		{
			if(filterCriteria != null)
			{
				foreach (Ellenia.Core.Services.Model.Criteria.ICriterion c in filterCriteria)
				{				
					if (c is Ellenia.Core.Services.Model.Criteria.SimpleExpression)
					{
						var criterion = c as Ellenia.Core.Services.Model.Criteria.SimpleExpression;
						// A dotted name like "Customer.Name" filters through a joined sub-criteria
						// on Customer using Name, one sub-criteria a path.
						var index = criterion.PropertyName.IndexOf('.');
						// Only the first dot counts: "Customer.Address.City" joins on Customer and
						// filters it by "Address.City". A name with no dot, or one starting with a
						// dot, stays on the root criteria.
						if (index > 0)
						{
							// A dotted simple expression other than Eq, Like, Ge, Gt, Le or Lt
							// clones to null, which CriteriaBuilder.Create rejects with its
							// exception.
							var clone = SubCriterionClone(criterion);
							// GetCriteriaByPath reuses a sub-criteria already made for this path,
							// so several filters on Customer share one join instead of creating a
							// duplicate path.
							var path = criterion.PropertyName.Substring(0, index);
							(criteria.GetCriteriaByPath(path) ?? criteria.CreateCriteria(path)).Add(CriteriaBuilder.Create(clone));
						}
						else
						{
							criteria.Add(CriteriaBuilder.Create(c));
						}
					}
					else
					{
						// Compound and subquery criteria are added as they are, with no join built
						// for dotted names inside them.
						criteria.Add(CriteriaBuilder.Create(c));
					}
				}				
			}
			return criteria;
		}

		protected virtual IList<T> LoadItems<T>(int start, int end) where T : class
		{
			try
			{
				using (var session = SessionFactory.OpenSession()) {

					var criteria = session.CreateCriteria(_dataType, "query");

					// Paging applies only when start >= 0 and end >= start; end is exclusive, e.g.
					// start 20, end 30 returns at most 10 rows; -1 loads all.
					if (start >= 0 && end >= start)
					{
						criteria.SetFirstResult(start);
						criteria.SetMaxResults(end - start);
					}

					// Count and list apply the same filters, so the count matches the unpaged
					// list.
					BuildFilterCriteria(Ellenia.Core.Services.Model.CrtieriaType.List, _filterCriteria, criteria);

					if (_sortOrder != null)
					{
						// Orders are added in list order, so the first entry is the primary sort
						// key.
						foreach (Ellenia.Core.Services.Model.Criteria.Order o in _sortOrder)
						{
							criteria.AddOrder(CriteriaBuilder.Create(o));
						}
					}

					return criteria.List<T>();
				}
			}
			catch (Exception e)
			{
				// Rethrowing with throw e resets the stack trace to this method.
				throw e;
			}
		}

		protected virtual int LoadCount()
		{
			using (var session = SessionFactory.OpenSession())
			{
                ICriteria criteria;
                criteria = session.CreateCriteria(_dataType, "query");
				// Row-count projection with no sort or paging; the result comes back as an object
				// and is converted to int below.
				criteria.SetProjection(new IProjection[] { Projections.RowCount()});
			
				criteria = BuildFilterCriteria(Ellenia.Core.Services.Model.CrtieriaType.Count, _filterCriteria, criteria);

				return Convert.ToInt32(criteria.UniqueResult());
			}
		}

		public void SetDataType(Type type)
		{
			_dataType = type;
		}
	
		public int GetDataCount()
		{
			return LoadCount();
		}

		public IList<T> GetDataItems<T>() where T : class
		{
			// -1, -1 disables paging and loads every matching row.
			return GetDataItems<T>(-1, -1);
		}

		public IList<T> GetDataItems<T>(int start, int end) where T : class
		{
			return LoadItems<T>(start, end);
		}

		public T GetDataItem<T>(int id) where T : class
		{
			using (var session = SessionFactory.OpenSession())
			{
				try
				{
					// Get loads by primary key and returns null when no row has this id. The
					// session is disposed on return, so the entity is no longer attached to one.
					return session.Get<T>(id);
				}
				catch (Exception e)
				{
					throw new Exception("Błąd podczas odczytu danych!", e);
				}
			}
		}

		public void SetSort(Ellenia.Core.Services.Model.Criteria.Order column)
		{
			// Replaces any earlier sort rather than adding to it.
			_sortOrder = new List<Ellenia.Core.Services.Model.Criteria.Order>() { column };
		}

		public void SetSort(IList<Ellenia.Core.Services.Model.Criteria.Order> columns) {
			_sortOrder = columns;
		}

		public IList<Ellenia.Core.Services.Model.Criteria.Order> GetSort() { return _sortOrder;}

		public void SetFilter(Ellenia.Core.Services.Model.Criteria.ICriterion filter)
		{
			// Replaces any earlier filter rather than adding to it.
			_filterCriteria = new List<Ellenia.Core.Services.Model.Criteria.ICriterion>() { filter };
		}

		public void SetFilter(IList<Ellenia.Core.Services.Model.Criteria.ICriterion> filters) {
			_filterCriteria = filters;
		}

		public IList<Ellenia.Core.Services.Model.Criteria.ICriterion> GetFilter() { return _filterCriteria;}

		private Ellenia.Core.Services.Model.Criteria.SimpleExpression SubCriterionClone(Ellenia.Core.Services.Model.Criteria.SimpleExpression c)
		{
			var index = c.PropertyName.IndexOf('.');
			// Drops the path up to the first dot, e.g. "Customer.Name" becomes "Name"; the
			// operator and value are kept.
			var propertyName = c.PropertyName.Substring(index + 1);

			if(c is Ellenia.Core.Services.Model.Criteria.Eq)
			{
				return Criteria_Expression.Eq(propertyName, c.Value);
			}
			if (c is Ellenia.Core.Services.Model.Criteria.Like)
			{
				return Criteria_Expression.Like(propertyName, c.Value);
			}
			if (c is Ellenia.Core.Services.Model.Criteria.Ge)
			{
				return Criteria_Expression.Ge(propertyName, c.Value);
			}
			if (c is Ellenia.Core.Services.Model.Criteria.Gt)
			{
				return Criteria_Expression.Gt(propertyName, c.Value);
			}
			if (c is Ellenia.Core.Services.Model.Criteria.Le)
			{
				return Criteria_Expression.Le(propertyName, c.Value);
			}
			if (c is Ellenia.Core.Services.Model.Criteria.Lt)
			{
				return Criteria_Expression.Lt(propertyName, c.Value);
			}

			return null;
 
		}
	}
}
