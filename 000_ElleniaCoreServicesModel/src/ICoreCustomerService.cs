using Ellenia.Core.Services.Model.Customers;

namespace Ellenia.Core.Services.Model
{
	public interface ICoreCustomerService : IDataLoaderService
	{
		Customer GetCustomer(int id);

		bool CanDeleteCustomer(int customerId);

		void DeleteUnusedCustomers();
	}
}
