/*
 * Flat row for vaccination reports that joins event, vaccine, schema, user, kind, race and commune
 * ids with display text for the vaccine and the animal. ValidDate is nullable, as it is on the
 * Vaccination event.
 */
namespace Ellenia.Shelter.Services.Model.Statistics
{
	using System;

	[Serializable]
	public class VaccinationView
	{
		public int IdEvent { get; set;  }

		public int IdCompany { get; set; }

		public int IdAnimal { get; set;  }

		public int IdVaccine { get; set;  }

		public int IdSchema { get; set; }

		public int IdUser1 { get; set;  }

		public int IdKind { get; set; }

		public int IdRace { get; set; }

		public int IdCommune { get; set; }

		public string UserName { get; set;  }

		public DateTime Date { get; set;  }

		public DateTime? ValidDate { get; set;  }

		public string SerieAndNumber { get; set;  }

		public string Schema { get; set;  }

		public string Symbol { get; set;  }

		public string Description { get; set;  }

		public string ChipNo { get; set;  }

		public string AnimalName { get; set;  }

		public string Race { get; set;  }

		public string Kind { get; set;  }

		public int Sex { get; set;  }

		public DateTime? DateOfBirth { get; set;  }

		public int Status { get; set; }
	}
}
