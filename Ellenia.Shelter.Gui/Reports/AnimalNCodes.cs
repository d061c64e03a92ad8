/*
 * Builds the template values for a NotificationCard under the same "zwie" prefix as AnimalCodes,
 * reading from the card's Animal and its description properties. It yields only the shared keys,
 * with no castration, condition, extra-parameter or picture entries.
 */
using System.Collections.Generic;
using Ellenia.Core.Service.Model.Reports;
using Ellenia.Shelter.Gui.Model.Animals;

namespace Ellenia.Shelter.Gui.Reports
{
	public class AnimalNCodes : Codes<NotificationCard>
	{
		public AnimalNCodes() : base("zwie")
		{
		}

		protected override IDictionary<string, object> GetCodes(NotificationCard item)
		{
			// Each key must stay unique, because the collection initializer's Add throws
			// ArgumentException on a duplicate. The trailing comma is allowed by the language.
			return new Dictionary<string, object>
				       {
					       {"chip", item.Animal.ChipNo},
					       {"nazwa", item.Animal.Name},
					       {"id", item.Animal.Id},
					       {"gatunek", item.KindDesc},
					       {"rasa", item.RaceDesc},
					       {"wiek", item.Animal.Age},
					       {"data_ur", item.Animal.DateOfBirth},
					       {"plec", item.SexDesc},
					       {"rozmiar", item.SizeDesc},
					       {"waga", item.Weight},
					       {"umaszczenie", item.ColourDesc},
					       {"opis", item.Animal.Description},
					       {"preferencje", item.PreferencesDesc},
					       {"gmina", item.CommuneDesc},
					       {"rejon", item.RegionDesc},
					       {"notatka", item.Animal.Note},					       
					       {"param1", item.Animal.Parameter1},
					       {"param2", item.Animal.Parameter2},
					       {"param3", item.Animal.Parameter3},
					       {"param4", item.Animal.Parameter4},
					       {"param5", item.Animal.Parameter5},					       
				       };
		}
	}
}
