/*
 * Listing row for store items that joins store and category names with status, quantity, an
 * optional minimum and a Value. This class does not compute Value from Quantity and Price.
 */
namespace Ellenia.Shelter.Services.Model.Stores
{
	using System;

	[Serializable]
	public class StoreView
	{
		public int Id { get; set;  }

		public int IdCompany { get; set;  }

		public int IdStore { get; set;  }

		public string Store { get; set;  }

		public string Description { get; set;  }

		public string MoreDescription { get;  set;  }

		public int IdCategory { get; set; }

		public int IdParentCategory { get; set; }

		public string Category { get;  set;  }

		public int Status { get; set; }

		public int Unit { get; set; }

		public decimal Quantity { get; set; }

		public decimal? MinQuantity { get; set; }

		public string QuantityDesc { get; set;  }

		public decimal Price { get; set;  }

		public decimal Value { get; set; }
	}
}
