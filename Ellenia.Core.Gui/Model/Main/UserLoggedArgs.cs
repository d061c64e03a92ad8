using System;
using Ellenia.Core.Services.Model;

namespace Ellenia.Core.Gui.Model.Main
{
	/// <summary>
	/// A user has logged in to the company (point).
	/// </summary>
	public class UserLoggedArgs : EventArgs
	{
		public UserLoggedArgs(SecurityContext securityContext, Company company)
		{
			SecurityContext = securityContext;
			Company = company;
		}

		public SecurityContext SecurityContext { get; private set; }

		public Company Company { get; private set; }
	}
}
