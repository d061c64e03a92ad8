/*
 * Builds the values for one Input under the "przy" prefix. It resolves the type, box, commune,
 * region and user ids through Global lookup lists and reads the customer's name and address.
 */
using System.Collections.Generic;
using System.Linq;
using Ellenia.Core.Service.Model.Reports;
using Ellenia.Shelter.Gui.Model;
using Ellenia.Shelter.Services.Model.Events;

namespace Ellenia.Shelter.Gui.Reports
{
	public class InputCodes : Codes<Input>
	{
		public InputCodes():base("przy")
		{
		}

		protected override IDictionary<string, object> GetCodes(Input item)
		{
			var codes = new Dictionary<string, object>
				{
					{"data", item.Date},
					{"czas", item.Time?.ToShortTimeString()},
					{"numer", item.Number},
					{"typ", Global.InputTypes.FirstOrDefault(x => x.Id == item.IdInputType)?.Description},
					{"nr_boksu", Global.Boxes.FirstOrDefault(x => x.Id == item.Animal.IdBox)?.ToString()},
					{"kwarantanna", item.Quarantine},
					{"gmina", item.Animal.IdCommune != null ? Global.Communes.FirstOrDefault(x => x.Id == item.Animal.IdCommune)?.ShortName : ""},
					{"rejon", item.Animal.IdRegion != null ? Global.Regions.FirstOrDefault(x => x.Id == item.Animal.IdRegion)?.Description : ""},
					{"osoba", item.Customer?.Name + "  " + item.Customer?.Address.FullAddress},
					{"osoba_nazwa", item.Customer?.Name},
					{"osoba_adres", item.Customer?.Address.FullAddress},
					{"nota",item.Description},
					{"prac", Global.Users.FirstOrDefault(x => x.Id == item.IdUser)?.Name},
					{"prac1", Global.Users.FirstOrDefault(x => x.Id == item.IdUser1)?.Name},
				};
			return codes;
		}
	}

}
