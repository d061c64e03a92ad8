/*
 * Release event carrying an output type, users, a follow-up inspection type and date, remarks, an
 * address and a customer whose setter copies its Id into IdCustomer. HasCustomer is read from the
 * schema rather than stored on the event.
 */
using System;
using Ellenia.Core.Services.Model.Customers;
using Ellenia.Shelter.Services.Model.Config;

namespace Ellenia.Shelter.Services.Model.Events
{
	[Serializable]
	public class Output : Event
	{
		private Customer _customer;

		public int? IdOutputType { get; set;  }

		public int? IdUser1 { get; set; }

		public int? IdUser2 { get; set; }

		public int InspectionType { get; set;  }

		public DateTime? InspectionDate { get; set;  }

		/// <summary>Data synchronizacji na schroniskowiskie</summary>
		public DateTime? SyncDate { get; set;  }

		public string Remarks { get; set;  }

		/// <summary>Adres - tylko gdy wydanie do nowego domu</summary>
		public string AnimalAddress { get; set;  }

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

		/// <summary>
		/// Requires Schema to be an OutputScheme with its OutputType set, because the flag is read
		/// from that output type.
		/// </summary>
		public bool HasCustomer
		{
			get
			{
				return (Schema as OutputScheme).OutputType.HasCustomer;
			}
		}

		public override string Operation
		{
			get { return "Wydanie"; }
		}
	}
}
