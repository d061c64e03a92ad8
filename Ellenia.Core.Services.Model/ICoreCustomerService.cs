using Ellenia.Core.Services.Model.Customers;

namespace Ellenia.Core.Services.Model
{
	public interface ICoreCustomerService : IDataLoaderService
	{
		Customer GetCustomer(int id);

		bool CanDeleteCustomer(int customerId);

		void DeleteUnusedCustomers();

		/// <summary>
		/// Saves a new or changed customer (his status included) and returns his id.
		/// </summary>
		int UpdateCustomer(Customer customer, int companyId, string user);

		void DeleteCustomer(int id, int companyId, string user);
	}
}
