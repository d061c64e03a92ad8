/*
 * Turns one AnimalCard into a dictionary of named values for report templates, and passes the
 * prefix "zwie" to the Codes base class. GetCodes takes most values from the card's Animal and the
 * rest from the card's own description properties.
 */
using System.Collections.Generic;
using Ellenia.Core.Service.Model.Reports;
using Ellenia.Shelter.Gui.Model;
using Ellenia.Shelter.Services.Model.Config;

namespace Ellenia.Shelter.Gui.Reports
{
	public class AnimalCodes : Codes<AnimalCard>
	{
		public AnimalCodes() : base("zwie")
		{
		}

		protected override IDictionary<string, object> GetCodes(AnimalCard item)
		{
			// The collection initializer calls Add for each pair, so a repeated key throws
			// ArgumentException, and each key must stay unique. A missing picture gives null
			// through the ?. operator instead of failing.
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
					       {"waga", item.Weight},
					       {"rozmiar", item.SizeDesc},
					       {"umaszczenie", item.ColourDesc},
					       {"opis", item.Animal.Description},
					       {"preferencje", item.PreferencesDesc},
					       {"gmina", item.CommuneDesc},
					       {"rejon", item.RegionDesc},
					       {"notatka", item.Animal.Note},
					       {"data_kast", item.CastrationInfo},
					       {"inne", item.ParameterDesc},
					       {"kondycja", item.ConditionDesc},
					       {"param1", item.Animal.Parameter1},
					       {"param2", item.Animal.Parameter2},
					       {"param3", item.Animal.Parameter3},
					       {"param4", item.Animal.Parameter4},
					       {"param5", item.Animal.Parameter5},
					       {"zdjecie", item.Picture?.Data},
                           {"zdjecie2", item.Picture2?.Data}
				       };
		}
	}
}
