using System.Collections.Generic;
using Ellenia.Core.Services.Model;
using Ellenia.Core.Services.Model.Customers;

namespace Ellenia.Shelter.Services.Model
{
    public interface ICustomerService : ICoreCustomerService
    {
        /// <summary>
        /// Saves the customers and gives each its new id.
        /// </summary>
        void ImportData(IList<Customer> customers);
    }
}
