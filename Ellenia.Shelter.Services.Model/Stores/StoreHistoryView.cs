/*
 * History row for a store document, with its type and type description, date, number, external
 * number and total.
 */
namespace Ellenia.Shelter.Services.Model.Stores
{
	using System;

	[Serializable]
	public class StoreHistoryView
	{
		public int Id { get; set;  }

		public int IdCompany { get; set;  }

		public int IdStore { get; set; }

		public int Store { get; set; }

		public int DocType { get; set; }

		public string DocTypeDesc { get; set; }

		public DateTime Date { get; set;  }

		public string Number { get; set;  }
		
		public string ExternalNo { get; set;  }

		public decimal Total { get; set; }
	}
}
