/*
 * Dictionary item that owns a Races list, which the constructor starts empty so callers can add to
 * it without a null check.
 */
namespace Ellenia.Shelter.Services.Model.Config
{
	using System;
	using System.Collections.Generic;

	[Serializable]
	public class Kind : IDictionaryItem
	{
		public Kind()
		{
			Races = new List<Race>();
		}

		public int Id { get; set; }

		public string Description { get; set; }

		public int Sequence { get; set; }

		public IList<Race> Races { get; set; }

		/// <summary>
		/// Returns a Race bound to this kind with the given description. The race is not added to
		/// Races.
		/// </summary>
		public Race NewRace(string description)
		{
			return new Race(this) { Description = description };
		}
	}
}
