/*
 * Box record whose Equals and GetHashCode use only Id and IdCompany, so two instances with the
 * same pair match in sets and dictionaries even when Sector, Number or Description differ.
 * ToString joins Sector and Number with a space.
 */
namespace Ellenia.Shelter.Services.Model.Config
{
	using System;

	[Serializable]
	public class Box
	{
		public int Id { get; set;  }

		public int IdCompany { get; set;  }

		public string Sector { get; set;  }

		public string Number { get; set;  }

		public string Description { get; set; }

		#region Override
		public override string ToString()
		{
			return Sector + " " + Number;
		}

		public override bool Equals(object obj)
		{
			var entity = obj as Box;
			return (entity != null) && (entity.IdCompany == this.IdCompany) && (entity.Id == this.Id);
		}

		public override int GetHashCode()
		{
			var s = this.Id.ToString() + "|" + this.IdCompany.ToString();
			return s.GetHashCode();
		}
		#endregion
	}
}
