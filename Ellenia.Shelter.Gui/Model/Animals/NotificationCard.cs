/*
 * Shows a notified animal, reusing an AnimalCard for its dictionary descriptions and Modified,
 * while Notification picks the last notification in Date and Id order, or null when there is none.
 */
using System;
using System.Linq;
using Ellenia.Shelter.Services.Model.Animals;
using Ellenia.Shelter.Services.Model.Events;

namespace Ellenia.Shelter.Gui.Model.Animals
{
	/// <summary>
	/// The card of a notified (found or lost) animal: its data with the names from the
	/// dictionaries and its latest notification.
	/// </summary>
	public class NotificationCard
	{
		private readonly AnimalCard _card;

		public NotificationCard(Animal animal)
		{
			Animal = animal;
			// The card reads Animal.Events on every access, so built once it still sees events
			// added later.
			_card = new AnimalCard(animal);
		}

		public Animal Animal { get; private set; }

		public Notification Notification
		{
			get { return Animal.Events.OfType<Notification>().OrderBy(x => x.Date).ThenBy(x => x.Id).LastOrDefault(); }
		}

		/// <summary>
		/// Covers all of the animal's events, not only its notifications.
		/// </summary>
		public DateTime? Modified { get { return _card.Modified; } }

		public string KindDesc { get { return _card.KindDesc; } }

		public string RaceDesc { get { return _card.RaceDesc; } }

		public string SexDesc { get { return _card.SexDesc; } }

		public string Weight { get { return _card.Weight; } }

		public string SizeDesc { get { return _card.SizeDesc; } }

		public string ColourDesc { get { return _card.ColourDesc; } }

		public string PreferencesDesc { get { return _card.PreferencesDesc; } }

		public string CommuneDesc { get { return _card.CommuneDesc; } }

		public string RegionDesc { get { return _card.RegionDesc; } }
	}
}
