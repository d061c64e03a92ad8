/*
 * Walk event whose Type selects its text: 1 gives one label, and any other value gives the second
 * label. TypeDesc and ToString both follow this rule.
 */
namespace Ellenia.Shelter.Services.Model.Events
{
	[System.Serializable]
	public class Walk : Event
	{
		public override string Operation
		{
			get { return "Wyprowadzenie"; }
		}

		public int IdUser1 { get;  set;  }

		public int Type { get; set; }

		public string TypeDesc
		{
			get
			{
				if (Type == 1)
					return "Spacer";
				else return "Wybieg";
				}
		}

		public override string ToString()
		{
			return "Wyprowadzenie zwierzęcia na " + (Type == 1 ? "spacer" : "wybieg");
		}
	}
}
