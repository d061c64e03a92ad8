using System;
using System.Collections.Generic;
using Ellenia.Core.Services.Model.Criteria;

namespace Ellenia.Core.Services.Model
{
	/// <summary>
	/// Loads records of one mapped type with a filter, a sort and paging (end exclusive, -1, -1 = all).
	/// </summary>
	public interface IDataViewLoader
	{
		void SetDataType(Type type);
		int GetDataCount();
		IList<T> GetDataItems<T>() where T : class;
		IList<T> GetDataItems<T>(int start, int end) where T : class;
		T GetDataItem<T>(int id) where T : class;
		void SetSort(Order column);
		void SetSort(IList<Order> columns);
		IList<Order> GetSort();
		void SetFilter(ICriterion filter);
		void SetFilter(IList<ICriterion> filters);
		IList<ICriterion> GetFilter();
	}
}
