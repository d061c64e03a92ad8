/*
 * Vaccination event with a vaccine id, an optional validity date, a series-and-number text and
 * remarks.
 */
namespace Ellenia.Shelter.Services.Model.Events
{
	using System;

	[Serializable]
	public class Vaccination : Event
	{
		public override string Operation
		{
			get { return "Szczepienie"; }
		}

		public int? IdUser1 { get; set;  }

		public int IdVaccine { get; set;  }

		public DateTime? ValidDate { get; set;  }

		/// <summary>
		/// Returns a fixed label when ValidDate is null; otherwise returns the date in the current
		/// culture's short format.
		/// </summary>
		public string ValidDateDesc
		{
			get
			{
				if (ValidDate == null)
					return "Trwała";
				else 
					return ValidDate.Value.ToShortDateString();
			}
		}

		public string SerieAndNumber { get; set;  }

		public string Remarks { get;  set;  }
	}
}
