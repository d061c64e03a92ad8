/*
 * Store dictionary item that owns a list of categories, which the constructor starts empty.
 * NewCategory returns a category bound to this store with Id -1, but does not add it to
 * Categories.
 */
namespace Ellenia.Shelter.Services.Model.Stores
{
	using System;
	using System.Collections.Generic;
	using Config;

	[Serializable]
	public class Store : IDictionaryItem
	{
		public Store()
		{
			Categories = new List<Category>();
		}

		public int Id { get; set;  }

		public int IdCompany { get; set;  }

		public int Sequence { get; set;  }

		public string Description { get; set;  }

		public IList<Category> Categories { get; set;  }

		public Category NewCategory()
		{
			return new Category(this);
		}
	}
}
