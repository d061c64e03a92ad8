using System;
using System.Security.Principal;

namespace Ellenia.Core.Services.Model
{
	/// <summary>
	/// Logged-in user (his symbol is the Name) and the company (point) he works for; with no user,
	/// Id is 0 and Name empty.
	/// </summary>
	[Serializable]
	public class CompanyIdentity : GenericIdentity
	{
		public CompanyIdentity(User user, Company company)
			: base(user != null ? user.Symbol ?? "" : "", "Ellenia")
		{
			Id = user != null ? user.Id : 0;
			Company = company;
		}

		public int Id { get; private set; }

		public Company Company { get; set; }
	}
}
