using System;

namespace Ellenia.Core.Services.Model.Customers
{
	/// <summary>
	/// Person or institution; Status 3 is a blocked customer.
	/// </summary>
	[Serializable]
	public class Customer
	{
		public Customer()
		{
			Address = new Address();
			Giodo = new CustomerGiodo();
		}

		public int Id { get; set; }

		public int IdCompany { get; set; }

		public int Type { get; set; }

		public int Status { get; set; }

		public string Name { get; set; }

		public string Phone { get; set; }

		public string Email { get; set; }

		public string DocType { get; set; }

		public string DocNumber { get; set; }

		public string Pesel { get; set; }

		public string Nip { get; set; }

		public string Info { get; set; }

		public Address Address { get; set; }

		public CustomerGiodo Giodo { get; set; }

		public Customer Copy()
		{
			var copy = (Customer)MemberwiseClone();
			copy.Address = Address == null ? null : new Address { Street = Address.Street, PostCode = Address.PostCode, City = Address.City, Commune = Address.Commune, Voivodoship = Address.Voivodoship };
			copy.Giodo = Giodo == null ? null : new CustomerGiodo { InputDate = Giodo.InputDate, InputUserSymbol = Giodo.InputUserSymbol };
			return copy;
		}
	}
}
