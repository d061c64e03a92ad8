/*
 * Reads a customer by id, saves or deletes one with an EventsLog entry in the same transaction,
 * and imports many at once. Whether a customer may be deleted, and the removal of unused ones, are
 * left to the subclass.
 */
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
					// Null when no customer has the id.
					return session.Get<Customer>(id);
				}
			}, "Błąd podczas pobierania danych klienta!");
		}

		public int UpdateCustomer(Customer customer, int companyId, string user)
		{
			return HandleException(() =>
			{
				using (var session = SessionFactory.OpenSession())
				using (var transaction = session.BeginTransaction())
				{
					// Inserts or updates according to whether NHibernate treats the object as new.
					session.SaveOrUpdate(customer);
					session.Save(new EventsLog(companyId, user, "Modyfikacja danych klienta: " + customer.Name));
					transaction.Commit();
					// After an insert this is the id that SaveOrUpdate assigned.
					return customer.Id;
				}
			}, "Błąd podczas zapisu danych klienta!");
		}

		public void DeleteCustomer(int id, int companyId, string user)
		{
			HandleException(() =>
			{
				using (var session = SessionFactory.OpenSession())
				using (var transaction = session.BeginTransaction())
				{
					var customer = session.Get<Customer>(id);
					session.Delete(customer);
					session.Save(new EventsLog(companyId, user, "Usunięcie klienta: " + customer.Name));
					transaction.Commit();
				}
			}, "Błąd podczas usuwania danych klienta!");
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
					// All customers are saved in one transaction. If any Save throws, Commit is
					// not reached and the transaction is disposed uncommitted, which rolls back
					// the earlier inserts.
					foreach (var customer in customers)
						session.Save(customer);
					transaction.Commit();
				}
			}, "Błąd podczas importu danych klientów!");
		}
	}
}
