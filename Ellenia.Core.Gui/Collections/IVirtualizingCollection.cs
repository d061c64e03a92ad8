using System.Collections.Generic;
using Ellenia.Core.Services.Model.Criteria;

namespace Ellenia.Core.Gui.Collections
{
	/// <summary>
	/// A list read page by page as it is shown.
	/// </summary>
	public interface IVirtualizingCollection<T> : IList<T>
	{
		/// <summary>
		/// Reads the list anew with these criteria.
		/// </summary>
		void Where(IList<ICriterion> criterions);
	}
}
