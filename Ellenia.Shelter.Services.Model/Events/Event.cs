/*
 * Base for animal events, storing company, user, number, date and optional time. It also links to
 * a scheme and an animal, whose setters copy their Ids into IdSchema and IdAnimal when the value
 * is non-null. Subclasses override Operation with their own label. SetIdentityData stamps the
 * current time on events dated today and fills the user and company from the current identity.
 */
namespace Ellenia.Shelter.Services.Model.Events
{
	using System;
	using Animals;
	using Ellenia.Core.Services.Model;
	using Ellenia.Core.Services.Model.Config;

	[Serializable]
	public class Event
	{
		public Core.Services.Model.Config.Scheme _schema;

		private Animal _animal;

		public int Id { get; set; }

		public int IdCompany { get; set;  }

		public int IdUser { get; set;  }

		public int? IdAnimal { get; set; }

		public int? IdSchema { get; set; }

		public Number Number { get; set;  }

		public DateTime Date { get; set;  }

		public DateTime? Time { get; set;  }

		public DateTime DateAndTime
		{
			// Only Time's time of day is used. For example, Date at midnight with Time at 14:30
			// yields Date at 14:30, and if Date already has a time part, that time is added on
			// top.
			get { return Time == null ? Date : Date.Add(Time.Value.TimeOfDay); }
		}

		/// <summary>Bilans w chwili operacji</summary>
		public decimal Balance { get; set;  }

		public string Description { get; set;  }

		public string RegDescription { get; set;  }

		/// <summary>Schemat zdarzenia</summary>
		public Core.Services.Model.Config.Scheme Schema
		{
			get { return _schema; }
			set
			{
				_schema = value;
				if (value != null) IdSchema = value.Id;
			}
		}

		/// <summary>
		///  Zwierzę objęte operacją
		/// </summary>
		public Animal Animal
		{
			get { return _animal; }
			set
			{
				_animal = value;
				if (value != null) IdAnimal = value.Id;
			}
		}

		public virtual string Operation
		{
			get { return ""; }
		}

		public void SetIdentityData()
		{
			// Only events dated today get a time stamp; events on other dates keep their Time.
			if (Date.Date == DateTime.Today)
				Time = System.DateTime.Now.ToLocalTime();

			CompanyIdentity identity = PrincipalHelper.Identity;
			// Without an identity, IdUser and IdCompany keep their current values.
			if (identity != null)
			{
				this.IdUser = identity.Id;
				this.IdCompany = identity.Company.Id;
			}
		}

		public override string ToString()
		{
			// Falls back to the object's type name when Schema or Number is missing.
			if (Schema == null || Number == null)
				return base.ToString();

			return String.Format("{0} nr {1}", Schema.Name, Number);
		}
	}
}
