/*
 * Dictionary item that adds a Checked flag to its id, Sequence and description.
 */
namespace Ellenia.Shelter.Services.Model.Config
{
	[System.Serializable]
	public class Preference : IDictionaryItem
	{
		public int Id { get; set;  }

		public int Sequence { get; set;  }

		public string Description { get; set;  }

		public bool Checked { get;  set;  }
	}
}
