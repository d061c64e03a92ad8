/*
 * Serializable dictionary item with an id, a Sequence value and a description.
 */
namespace Ellenia.Shelter.Services.Model.Config
{
	[System.Serializable]
	public class Parameter : IDictionaryItem
	{
		public int Id { get; set;  }

		public int Sequence { get; set;  }

		public string Description { get; set;  }
	}
}
