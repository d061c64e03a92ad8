/*
 * Statistic row with three counts per kind. Age is computed on each read from DateOfBirth through
 * Animal.GetAgeInfo and is not stored.
 */
namespace Ellenia.Shelter.Services.Model.Statistics
{
	using System;
	using Animals;

	[Serializable]
	public class AnimalStateStatisticView
	{
		public int IdKind { get;  set;  }

		public string Description { get;  set;  }

		public int Count1 { get;  set;  }

		public int Count2 { get;  set;  }

		public int Count3 { get; set; }

		public DateTime? DateOfBirth { get;  set;  }

		public string Age { get { return Animal.GetAgeInfo(DateOfBirth); } }
	}
}
