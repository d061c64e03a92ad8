/*
 * Stock item in a store and category, with a barcode, unit, quantity, price, optional minimum
 * quantity and a Mark code from the listed values. This class does not enforce any rule between
 * MinQuantity and Quantity.
 */
namespace Ellenia.Shelter.Services.Model.Stores
{
	using System;

	[Serializable]
	public class StoreItem
	{
		public int Id { get; set;  }

		public int IdStore { get; set;  }

		public int IdCategory { get; set;  }

		public int Status { get; set;  }

		public string Description { get; set;  }

		public string MoreDescription { get; set;  }

		public string Barcode { get; set;  }

		public int Unit { get; set;  }

		public decimal Quantity { get; set;  }

		public decimal Price { get; set;  }

		public decimal? MinQuantity { get; set; }

		/// <summary>
		/// 0 - niebrane pod uwagę
		/// 1 - stan faktyczny
		/// 2 - niedobór
		/// 3 - nadwyżka
		/// </summary>
		public int Mark { get; set; }
	}
}
