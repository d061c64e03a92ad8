using System.Collections.Generic;
using System.Linq;

namespace Ellenia.Core.Gui.Extensions
{
	public static class CollectionExtensions
	{
		/// <summary>
		/// The list with an empty item (e.g. "all kinds") before its own.
		/// </summary>
		public static IList<T> WithEmpty<T>(this IList<T> items) where T : new()
		{
			return new[] { new T() }.Concat(items).ToList();
		}

		/// <summary>
		/// The dictionary with an empty entry under key 0 before its own.
		/// </summary>
		public static IDictionary<int, string> WithEmpty(this IDictionary<int, string> items)
		{
			var result = new Dictionary<int, string> { { 0, string.Empty } };
			foreach (var item in items.Where(x => x.Key != 0))
				result.Add(item.Key, item.Value);
			return result;
		}
	}
}
