/*
 * Notification event with a type id, remarks, a sync date and a customer. Setting Customer copies
 * its Id into IdCustomer, and a null assignment keeps the old id. Operation returns the event's
 * fixed label.
 */
namespace Ellenia.Shelter.Services.Model.Events
{
	using System;
	using Ellenia.Core.Services.Model.Customers;

	[Serializable]
	public class Notification : Event
	{
		private Customer _customer;

		/// <summary>Rodzaj zgłoszenia (pole Z/S/B)</summary>
		public int IdNotificationType { get; set;  }

		public int? IdUser1 { get; set;  }

		/// <summary> Data synchronizacji na schroniskowisko </summary>
		public DateTime? SyncDate { get; set;  }


		public string Remarks { get; set;  }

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
			get { return "Zgłoszenie"; }
		}
	}
}
