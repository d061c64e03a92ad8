using System.Collections.Generic;
using Ellenia.Core.Services.Model;
using Ellenia.Core.Services.Model.Customers;

namespace Ellenia.Core.Services
{
	/// <summary>
	/// The register of customers; the module tells when a customer is in use.
	/// </summary>
	public abstract class CoreCustomerService : BaseManager, ICoreCustomerService
	{
		public abstract bool CanDeleteCustomer(int customerId);

		public abstract void DeleteUnusedCustomers();

		public Customer GetCustomer(int id)
		{
			return HandleException(() =>
			{
				using (var session = SessionFactory.OpenSession())
				{
					return session.Get<Customer>(id);
				}
			}, "Błąd podczas pobierania danych klienta!");
		}

		/// <summary>
		/// Saves the customers in one transaction; each gets its new id.
		/// </summary>
		public void ImportData(IList<Customer> customers)
		{
			HandleException(() =>
			{
				using (var session = SessionFactory.OpenSession())
				using (var transaction = session.BeginTransaction())
				{
					foreach (var customer in customers)
						session.Save(customer);
					transaction.Commit();
				}
			}, "Błąd podczas importu danych klientów!");
		}
	}
}
