namespace Ellenia.Shelter.Services.Model.Events
{
	using System;

	/// <summary>
	/// Post-adoption check event. It may link to its release through IdOutput.
	/// </summary>
	[Serializable]
	public class Inspection : Event
	{
		public override string Operation
		{
			get { return "Kontrola"; }
		}
		
		/// <summary>
		/// Powiązane z wydaniem
		/// </summary>
		public int? IdOutput { get; set;  }

		public int? IdUser1 { get; set;  }

		/// <summary>
		/// Wynik
		/// </summary>
		public int Result { get; set;  }

		public string Remarks { get; set;  }

		/// <summary>
		/// Następna kontrola 
		/// </summary>
		public int NextInspectionType { get; set;  }

		/// <summary>
		/// Data następnej kontroli 
		/// </summary>
		public DateTime? NextInspectionDate { get; set;  }
	}
}
