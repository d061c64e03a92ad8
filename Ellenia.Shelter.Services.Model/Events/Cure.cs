/*
 * Cure event carrying a diagnosis, remarks and a list of CureItem entries, which the constructor
 * starts empty. Operation supplies the event's fixed label.
 */
namespace Ellenia.Shelter.Services.Model.Events
{
	using System.Collections.Generic;

	[System.Serializable]
	public class Cure : Event
	{
		public Cure()
		{
			Items = new List<CureItem>();
		}

		public int? IdUser1 { get; set;  }

		public int? IdUser2 { get; set;  }

		public override string Operation
		{
			get { return "Leczenie/zabieg"; }
		}

		public int CureType { get; set;  }

		public string Diagnosis { get; set;  }	

		public string Remarks { get; set;  }

		public IList<CureItem> Items { get; set;  }
	}
}
