/*
 * Principal that answers role checks against the logged-in user's permission strings and lets the
 * current point be switched on its identity; a null permission array counts as empty.
 */
using System;
using System.Linq;
using System.Security.Principal;

namespace Ellenia.Core.Services.Model
{
	/// <summary>
	/// Principal whose roles are the permission ids of the logged-in user.
	/// </summary>
	[Serializable]
	public class CompanyPrincipal : IPrincipal
	{
		private readonly CompanyIdentity _identity;
		private readonly string[] _permissions;

		public CompanyPrincipal(CompanyIdentity identity) : this(identity, new string[] { })
		{
		}

		public CompanyPrincipal(CompanyIdentity identity, string[] permissions)
		{
			_identity = identity;
			_permissions = permissions ?? new string[] { };
		}

		public IIdentity Identity { get { return _identity; } }

		public bool IsInRole(string role)
		{
			// Exact, case-sensitive match; with no permissions every check is false.
			return _permissions.Contains(role);
		}

		public void SetPoint(Company company)
		{
			_identity.Company = company;
		}
	}
}
