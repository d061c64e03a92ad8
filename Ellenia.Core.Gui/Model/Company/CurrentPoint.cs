using Ellenia.Core.Services.Model;

namespace Ellenia.Core.Gui.Model
{
	/// <summary>
	/// The logged-in user and the point (company) he works for, as the services' calls want them.
	/// </summary>
	internal static class CurrentPoint
	{
		/// <summary>
		/// Id of the current point; 0 while no one is logged in.
		/// </summary>
		public static int Id
		{
			get
			{
				var identity = PrincipalHelper.Identity;
				return identity != null && identity.Company != null ? identity.Company.Id : 0;
			}
		}

		/// <summary>
		/// Symbol of the logged-in user, written to the events log.
		/// </summary>
		public static string User
		{
			get { return PrincipalHelper.Identity != null ? PrincipalHelper.Identity.Name : null; }
		}

		/// <summary>
		/// Id of the logged-in user; 0 when none.
		/// </summary>
		public static int UserId
		{
			get { return PrincipalHelper.Identity != null ? PrincipalHelper.Identity.Id : 0; }
		}
	}
}
