/*
 * Row for walk reports with event, animal, user and kind ids, the chip number and names, the date,
 * an int Type, the kind text, remarks and sex.
 */
namespace Ellenia.Shelter.Services.Model.Statistics
{
	using System;

	[Serializable]
	public class WalksView
	{
		public int IdEvent { get; set;  }

		public int IdCompany { get; set;  }

		public int IdAnimal { get; set;  }

		public int IdUser1 { get; set;  }

		public int IdKind { get; set; }

		public string ChipNo { get; set;  }

		public string AnimalName { get; set;  }

		public string UserName { get; set;  }

		public DateTime Date { get; set; }

		public int Type { get; set; }

		public string Kind { get; set;  }

		public string Remarks { get; set;  }

		public int Sex { get; set;  }
	}
}
