/*
 * Line of a cure. The Cure setter copies a non-null parent's Id into IdCure.
 */
namespace Ellenia.Shelter.Services.Model.Events
{
	[System.Serializable]
	public class CureItem
	{
		private Cure _cure;

		public int Id { get; set; }

		public virtual int IdCure { get; set;  }

		public virtual Cure Cure
		{
			get { return _cure; }
			set
			{
				_cure = value;
				if (value != null) IdCure = value.Id;
			}
		}
	}
}
