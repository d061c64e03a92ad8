/*
 * Weighing event storing a decimal Weight. ToString and Operation return fixed labels.
 */
namespace Ellenia.Shelter.Services.Model.Events
{
	[System.Serializable]
	public class Weighting : Event
	{
		public override string Operation
		{
			get { return "Ważenie"; }
		}

		public int IdUser1 { get; set; }

		public decimal Weight { get; set; }

		public override string ToString()
		{
			return "Ważenie zwierzęcia";
		}
	}
}
