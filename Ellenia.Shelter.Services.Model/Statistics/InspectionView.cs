/*
 * Flat row for inspection reports that combines the event and its user, the animal, the customer's
 * name and address, the result, and the next inspection's type and optional date. It has no
 * behaviour, and Result and NextInspectionType are plain ints.
 */
namespace Ellenia.Shelter.Services.Model.Statistics
{
	using System;

	[Serializable]
	public class InspectionView
	{
		public int IdEvent { get; set;  }

		public int IdCompany { get; set;  }

		public int IdAnimal { get; set;  }

		public int IdSchema { get; set; }

		public int IdUser1 { get; set;  }

		public int IdKind { get; set; }

		public int IdRace { get; set; }

		public int IdCommune { get; set; }

		public string UserName { get; set;  }

		public DateTime Date { get; set;  }

		public DateTime? NextInspectionDate { get; set; }

		public int NextInspectionType { get; set; }

		public string Schema { get; set;  }

		public int Result { get; set;  }

		public string Remarks { get; set;  }

		public string ChipNo { get; set;  }

		public string AnimalName { get; set;  }

		public string AnimalAddress { get; set;  }

		public string CustomerName { get; set;  }

		public string CustomerAddress { get; set;  }

		public string Race { get; set;  }

		public int Sex { get; set;  }

		public DateTime? DateOfBirth { get; set;  }
	}
}
