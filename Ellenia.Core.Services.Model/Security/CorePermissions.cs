using System.Collections.Generic;
using System.Linq;

namespace Ellenia.Core.Services.Model.Security
{
	/// <summary>
	/// Permissions are stored in User.Permissions as their ids joined with ";".
	/// </summary>
	public class CorePermissions
	{
		public const char Separator = ';';

		/// <summary>
		/// Ids of the whole tree, each once.
		/// </summary>
		public static string JoinPermissions(IList<Permission> permissions)
		{
			return string.Join(Separator.ToString(), Flatten(permissions).Select(x => x.Id).Distinct());
		}

		private static IEnumerable<Permission> Flatten(IEnumerable<Permission> permissions)
		{
			return permissions.SelectMany(x => new[] { x }.Concat(Flatten(x.Children)));
		}
	}
}
