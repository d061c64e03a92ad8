/*
 * Decides whether a customer may be deleted, and purges unused customers, by overriding base
 * customer-service methods. Each method opens its own session and runs its work inside
 * HandleException, passing it an error message.
 */
using System;
using System.Linq;
using Ellenia.Core.Services;
using Ellenia.Shelter.Services.Model;
using Ellenia.Shelter.Services.Model.Config;
using Ellenia.Shelter.Services.Model.Events;
using NHibernate.Criterion;
using System.Data.Linq;

namespace Ellenia.Shelter.Services
{
    public class CustomerService : CoreCustomerService, ICustomerService 
    {
        public override bool CanDeleteCustomer(int customerId)
        {
            return HandleException(() =>
            {
                using (var session = SessionFactory.OpenSession())
                {
                    // Four count queries follow, one each over communes, inputs, notifications and
                    // outputs, all filtered on the referenced customer's Id.
                    var c1 = session.CreateCriteria(typeof(Commune));
                    c1.Add(Restrictions.Eq("Customer.Id", customerId));
                    c1.SetProjection(Projections.Count("Id"));
                    var c1Count = c1.UniqueResult<int>();

                    var c2 = session.CreateCriteria(typeof(Input));
                    c2.Add(Restrictions.Eq("Customer.Id", customerId));
                    c2.SetProjection(Projections.Count("Id"));
                    var c2Count = c2.UniqueResult<int>();

                    var c3 = session.CreateCriteria(typeof(Notification));
                    c3.Add(Restrictions.Eq("Customer.Id", customerId));
                    c3.SetProjection(Projections.Count("Id"));
                    var c3Count = c3.UniqueResult<int>();

                    var c4 = session.CreateCriteria(typeof(Output));
                    c4.Add(Restrictions.Eq("Customer.Id", customerId));
                    c4.SetProjection(Projections.Count("Id"));
                    var c4Count = c4.UniqueResult<int>();

                    // Returns true only when no row of any of the four kinds points at the
                    // customer. For example, one referencing input gives 0+1+0+0 = 1, so the
                    // result is false.
                    return c1Count + c2Count + c3Count + c4Count == 0;
                }

                
            }, "Błąd podczas pobierania danych klienta!");
        }

        public override void DeleteUnusedCustomers()
        {
            HandleException(() =>
            {
                using (var session = SessionFactory.OpenSession())
                {
                    // A LINQ to SQL DataContext is opened over the session's connection only to
                    // run a raw command. The stored procedure does the deleting in the database.
                    using (var dc = new DataContext(session.Connection))
                    {
                        // CommandTimeout is in seconds, so the procedure has up to 40 minutes
                        // before the command fails.
                        dc.CommandTimeout = 2400;
                        dc.ExecuteCommand("exec dbo.DeleteUnusedCustomers");
                    }
                }
            }, "Błąd podczas usuwania danych klientów!");
        }
    }
}
