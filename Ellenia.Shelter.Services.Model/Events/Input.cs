/*
 * Intake event with an optional input type, commune, quarantine date and sync date, plus a
 * customer whose setter copies its Id into IdCustomer. IdCustomer is a plain int, so it stays 0
 * until a customer or an id is assigned.
 */
namespace Ellenia.Shelter.Services.Model.Events
{
	using System;
	using Ellenia.Core.Services.Model.Customers;

	[Serializable]
	public class Input : Event
	{
		private Customer _customer;

		public int? IdInputType { get; set;  }

        public int? IdCommune { get; set; }

        public int? IdUser1 { get; set;  }

        /// <summary> Zwierzę objęte kwarantanną do... </summary>
		public DateTime? Quarantine { get; set;  }

		/// <summary> Data synchronizacji na schroniskowisko </summary>
		public DateTime? SyncDate { get; set;  }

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

		public override string Operation
		{
			get { return "Przyjęcie"; }
		}
	}
}
