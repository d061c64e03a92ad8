using System;

namespace Ellenia.Shelter.Gui.Model
{
	/// <summary>
	/// The notes of an animal card, shown as one row.
	/// </summary>
	public class AdditionalInfo
	{
		public string Description { get; set; }

		public DateTime? Modified { get; set; }
	}
}
