using System;
using Ellenia.Core.Services.Model;
using Ellenia.Core.Services.Model.Security;

namespace Ellenia.Core.Gui.Model.Main
{
	/// <summary>
	/// The logged-in user with his permissions, which become the roles of the principal; it stands
	/// for the user wherever a User is expected (new CompanyIdentity(context, company)).
	/// </summary>
	public class SecurityContext
	{
		public SecurityContext(User user)
		{
			User = user;
			Permissions = (user.Permissions ?? "").Split(new[] { CorePermissions.Separator }, StringSplitOptions.RemoveEmptyEntries);
		}

		public User User { get; private set; }

		public string[] Permissions { get; private set; }

		public static implicit operator User(SecurityContext context)
		{
			return context?.User;
		}
	}
}
