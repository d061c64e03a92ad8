/*
 * Commune record linked to a customer. Assigning Customer copies its Id into IdCustomer, while
 * assigning null keeps the previous IdCustomer.
 */
namespace Ellenia.Shelter.Services.Model.Config
{
	using System;
	using Ellenia.Core.Services.Model.Customers;

	[Serializable]
	public class Commune
	{
		private Customer _customer;

		public int Id { get; set; }

		public string ShortName { get; set;  }

		public DateTime? ContractDate { get; set;  }

		public int IdCustomer { get; set;  }

		public Customer Customer
		{
			get { return _customer; }
			set
			{
				_customer = value;
				if (value != null) IdCustomer = value.Id;
			}
		}
	}
}
