/*
 * Flat row describing an animal with its kind, race, box, chip number and latest vaccine details.
 * Equals and GetHashCode use only IdAnimal and IdSchema, so rows for the same animal under the
 * same schema collapse into one in a hashed set, even when their vaccine fields differ.
 */
namespace Ellenia.Shelter.Services.Model.Statistics
{
	using System;
	using Core.Services.Model;

	[Serializable]
	public class AnimalNoVaccinationView
	{
		public int IdAnimal { get; set; }

		public int IdSchema { get; set; }

		public int IdCompany { get; set; }

		public int IdKind { get;  set;  }

		public string Kind { get;  set;  }

		public int IdRace { get;  set;  }

		public string Race { get;  set;  }

		public string Name { get;  set;  }

		public string ChipNo { get;  set;  }

		public int Sex { get;  set;  }

		public DateTime? DateOfBirth { get;  set;  }

		public int IdBox { get;  set;  }

		public string Box { get;  set; }

		public int? LastSchemaId { get;  set;  }

		public string VaccineSymbol { get; set; }

		public string VaccineDescription { get; set; }

		public DateTime? VaccineValidDate { get; set; }

		#region Override
		public override bool Equals(object obj)
		{
			var entity = obj as AnimalNoVaccinationView;
			return entity != null && entity.IdAnimal == this.IdAnimal && entity.IdSchema == this.IdSchema;
		}

		public override int GetHashCode()
		{
			return HashCodeHelper.Get(IdAnimal, IdSchema);
		}

		#endregion
	}
}
