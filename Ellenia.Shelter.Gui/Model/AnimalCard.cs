/*
 * Wraps an Animal for display, turning its ids into descriptions from the Global dictionaries and
 * deriving its stay from its events. Events sorts Animal.Events by Date and then Id into a new
 * list on every read, so nothing is cached and later changes show at once. Input, Output and
 * Modified take the last item in that order, and the per-kind lists filter it by type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ellenia.Shelter.Services.Model.Animals;
using Ellenia.Shelter.Services.Model.Events;

namespace Ellenia.Shelter.Gui.Model
{
	/// <summary>
	/// The card of an animal: its data with the names from the dictionaries, its latest stay
	/// (admission and release) and its operations by kind.
	/// </summary>
	public class AnimalCard
	{
		/// <summary>
		/// A card without pictures; both pictures stay null.
		/// </summary>
		public AnimalCard(Animal animal) : this(animal, null, null)
		{
		}

		public AnimalCard(Animal animal, AnimalPicture picture, AnimalPicture picture2)
		{
			Animal = animal;
			Picture = picture;
			Picture2 = picture2;
		}

		public Animal Animal { get; private set; }

		public AnimalPicture Picture { get; set; }

		public AnimalPicture Picture2 { get; set; }

		/// <summary>
		/// The latest admission.
		/// </summary>
		public Input Input
		{
			get { return Events.OfType<Input>().LastOrDefault(); }
		}

		/// <summary>
		/// The release after the latest admission; null while the animal is in the shelter.
		/// </summary>
		public Output Output
		{
			get
			{
				var input = Input;
				// Only a release later than the latest admission counts, with Id breaking ties on
				// the same date: after an admission on 5 March with Id 10, a release on 5 March
				// with Id 12 is returned, one with Id 8 is not, and Output is null. With no
				// admission the last release is returned.
				return Events.OfType<Output>().LastOrDefault(x => input == null || x.Date > input.Date || (x.Date == input.Date && x.Id > input.Id));
			}
		}

		/// <summary>
		/// Date of the latest operation.
		/// </summary>
		public DateTime? Modified
		{
			// The cast makes an empty event list give null rather than DateTime.MinValue; the
			// value is the last event's DateAndTime in Date and Id order.
			get { return Events.Select(x => (DateTime?)x.DateAndTime).LastOrDefault(); }
		}

		public IList<Event> Events
		{
			get { return Animal.Events.OrderBy(x => x.Date).ThenBy(x => x.Id).ToList(); }
		}

		public IList<Event> EventsWitoutWalks
		{
			get { return Events.Where(x => !(x is Walk)).ToList(); }
		}

		public IList<ChangeBox> ChangeBoxes { get { return Events.OfType<ChangeBox>().ToList(); } }

		public IList<Weighting> Weighting { get { return Events.OfType<Weighting>().ToList(); } }

		public IList<Vaccination> Vaccinations { get { return Events.OfType<Vaccination>().ToList(); } }

		public IList<Cure> Cures { get { return Events.OfType<Cure>().ToList(); } }

		public IList<Walk> Walks { get { return Events.OfType<Walk>().ToList(); } }

		/// <summary>
		/// An id missing from its dictionary gives null here and in the other lookups.
		/// </summary>
		public string KindDesc { get { return Global.Kinds.FirstOrDefault(x => x.Id == Animal.IdKind)?.Description; } }

		public string RaceDesc
		{
			get { return Global.Kinds.SelectMany(x => x.Races).FirstOrDefault(x => x.Id == Animal.IdRace)?.Description; }
		}

		public string SexDesc { get { return Animal.GetSexInfo(Animal.Sex); } }

		/// <summary>
		/// Two decimals in the current culture, e.g. 12.5 becomes "12.50 kg" or "12,50 kg".
		/// </summary>
		public string Weight { get { return Animal.Weight.HasValue ? string.Format("{0:N2} kg", Animal.Weight) : null; } }

		public string SizeDesc { get { return Global.Sizes.FirstOrDefault(x => x.Id == Animal.IdSize)?.Description; } }

		public string ColourDesc { get { return Global.Colours.FirstOrDefault(x => x.Id == Animal.IdColour)?.Description; } }

		public string PreferencesDesc
		{
			get
			{
				// Preferences holds ids between semicolons: ";3;7;" gives the descriptions of 3
				// and 7 in the dictionary's order, and null gives an empty string.
				var ids = (Animal.Preferences ?? "").Split(';');
				return string.Join(", ", Global.Preferences.Where(x => ids.Contains(x.Id.ToString())).Select(x => x.Description));
			}
		}

		public string CommuneDesc { get { return Global.Communes.FirstOrDefault(x => x.Id == Animal.IdCommune)?.ShortName; } }

		public string RegionDesc { get { return Global.Regions.FirstOrDefault(x => x.Id == Animal.IdRegion)?.Description; } }

		public string ParameterDesc { get { return Global.Parameters.FirstOrDefault(x => x.Id == Animal.IdParameter)?.Description; } }

		public string ConditionDesc { get { return Global.Conditions.FirstOrDefault(x => x.Id == Animal.IdCondition)?.Description; } }

		/// <summary>
		/// The castration date; 1 January 1900 stands for a castration whose date is unknown.
		/// </summary>
		public string CastrationInfo
		{
			get
			{
				if (!Animal.Castration.HasValue)
					return null;
				return Animal.Castration.Value == new DateTime(1900, 1, 1) ? "tak, data nieznana" : Animal.Castration.Value.ToShortDateString();
			}
		}
	}
}
