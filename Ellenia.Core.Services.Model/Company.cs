using System;
using System.Collections.Generic;
using Ellenia.Core.Services.Model.Customers;

namespace Ellenia.Core.Services.Model
{
	/// <summary>
	/// The shelter (a point) with its data; Users is filled only when asked for.
	/// </summary>
	[Serializable]
	public class Company
	{
		private Address _address;

		public Company()
		{
			Users = new List<User>();
		}

		public int Id { get; set; }

		public string Name { get; set; }

		public string Symbol { get; set; }

		public string Nip { get; set; }

		public string Phone { get; set; }

		public string FirstName { get; set; }

		public string Email { get; set; }

		public string BankName { get; set; }

		public string BankAccount { get; set; }

		public int Type { get; set; }

		/// <summary>
		/// Never null: a company stored without an address gets an empty one.
		/// </summary>
		public Address Address
		{
			get { return _address ?? (_address = new Address()); }
			set { _address = value; }
		}

		/// <summary>
		/// Number of all points (companies) in the database.
		/// </summary>
		public int TotalCount { get; set; }

		public IList<User> Users { get; set; }
	}
}
