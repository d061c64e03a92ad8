using System;

namespace Ellenia.Core.Services.Model.Customers
{
	/// <summary>
	/// Person or institution; Status 3 is a blocked customer.
	/// </summary>
	[Serializable]
	public class Customer
	{
		private Address _address;
		private CustomerGiodo _giodo;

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

		/// <summary>
		/// Never null: a customer stored without an address gets an empty one; so does his consent.
		/// </summary>
		public Address Address
		{
			get { return _address ?? (_address = new Address()); }
			set { _address = value; }
		}

		public CustomerGiodo Giodo
		{
			get { return _giodo ?? (_giodo = new CustomerGiodo()); }
			set { _giodo = value; }
		}

		public Customer Copy()
		{
			var copy = (Customer)MemberwiseClone();
			copy.Address = new Address { Street = Address.Street, PostCode = Address.PostCode, City = Address.City, Commune = Address.Commune, Voivodoship = Address.Voivodoship };
			copy.Giodo = new CustomerGiodo { InputDate = Giodo.InputDate, InputUserSymbol = Giodo.InputUserSymbol };
			return copy;
		}
	}
}
