/*
 * Flat row for cure reports that joins event, animal, user, kind, race and commune ids with
 * display text such as diagnosis, remarks, chip number, race and kind. It has no logic, and Sex
 * and Status are plain ints whose meaning is set by the code that fills them.
 */
namespace Ellenia.Shelter.Services.Model.Statistics
{
	using System;

	[Serializable]
	public class CureView
	{
		public int IdEvent { get; set; }

		public int IdCompany { get; set; }

		public int IdAnimal { get; set; }

		public int IdSchema { get; set;  }

		public int IdUser1 { get; set;  }

		public int IdKind { get; set; }
		
		public int IdRace { get; set; }

		public int IdCommune { get; set; }

		public string UserName { get; set;  }

		public DateTime Date { get; set;  }

		public string Schema { get; set;  }

		public string Diagnosis  { get; set;  }

		public string Remarks { get; set;  }

		public string ChipNo { get; set;  }

		public string AnimalName { get; set;  }

		public string Race { get; set;  }

		public string Kind { get; set;  }

		public int Sex { get; set;  }

		public DateTime? DateOfBirth { get; set;  }

		public int Status { get; set;  }
	}
}
