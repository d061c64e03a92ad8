using System.Collections.Generic;

namespace Ellenia.Core.Services.Model
{
	public interface IUserService : IDataLoaderService
	{
		IList<User> GetUsers(int type);

		User GetUser(string symbol);

		/// <summary>
		/// Saves the user and returns his id; the password is written only when withPassword is set.
		/// </summary>
		int UpdateUser(User user, bool withPassword, int companyId, string userSymbol);

		void DeleteUser(int id, int companyId, string userSymbol);

		void BlockUser(int id, bool block, int companyId, string userSymbol);
	}
}
