/*
 * Dictionary item that adds a HasCustomer flag to its id, Sequence and description.
 */
namespace Ellenia.Shelter.Services.Model.Config
{
	[System.Serializable]
	public class InputType : IDictionaryItem
	{
		public int Id { get; set; }

		public int Sequence { get; set; }

		public string Description { get; set; }

		public bool HasCustomer { get;  set;  }
	}
}
