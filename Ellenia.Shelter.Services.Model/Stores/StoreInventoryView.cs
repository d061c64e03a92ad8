/*
 * Inventory row for a store item with its category and parent category ids, quantity, price and
 * value. Value is stored as supplied rather than derived here from Quantity and Price, and Mark
 * holds one of the four codes listed on it.
 */
namespace Ellenia.Shelter.Services.Model.Stores
{
	using System;

	[Serializable]
	public class StoreInventoryView
	{
		public int Id { get; set;  }

		public int IdCompany { get; set;  }

		public int IdStore { get; set; }

		public string Store { get; set;  }

		public string Description { get; set;  }

		public string MoreDescription { get; set;  }

		public int IdCategory { get; set; }

		public int IdParentCategory { get; set; }

		public string Category { get; set;  }

		public int Unit { get; set; }

		public decimal Quantity { get; set; }

		public string QuantityDesc { get; set;  }

		public decimal Price { get; set;  }

		public decimal Value { get; set; }

		/// <summary>
		/// 0 - niebrane pod uwagę
		/// 1 - stan faktyczny
		/// 2 - niedobór
		/// 3 - nadwyżka
		/// </summary>
		public int Mark { get; set; }
	}
}
