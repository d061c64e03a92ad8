/*
 * Builds the register-row values for one AnimalOutView under the "zw" prefix, for an animal that
 * has left. The output and input numbers and dates are offered both as separate values and as
 * combined ones built with Lines. The output type is resolved through Global.OutputTypes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ellenia.Core.Service.Model.Reports;
using Ellenia.Shelter.Gui.Model;
using Ellenia.Shelter.Services.Model.Animals;

namespace Ellenia.Shelter.Gui.Reports
{
	public class AnimalRegistryOutCodes : Codes<AnimalOutView>
	{
		public AnimalRegistryOutCodes() : base("zw")
		{
		}

		protected override IDictionary<string, object> GetCodes(AnimalOutView item)
		{
			var codes = new Dictionary<string, object>();

			codes.Add("nazwa", item.Name);
			codes.Add("chip", item.ChipNo);
			codes.Add("gatunek", item.Kind);
			codes.Add("rasa", item.Race);
			codes.Add("masc", item.Colour);
			codes.Add("rozmiar", item.Size);
			codes.Add("waga", item.WeightDesc);
			codes.Add("plec", item.SexDesc);
			codes.Add("wiek", item.Age);
			codes.Add("data_ur", item.DateOfBirth);

			codes.Add("nr_wyd", item.OutputNo);
			codes.Add("data_wyd", item.OutputDate);
			// OutputNo may be null, so ?.ToString() passes null into Lines instead of throwing.
			codes.Add("nr_data_wyd", Lines(item.OutputNo?.ToString(), item.OutputDate.ToShortDateString()));

			codes.Add("nr_przy", item.InputNo);
			codes.Add("data_przy", item.InputDate);
			codes.Add("nr_data_przy", Lines(item.InputNo?.ToString(), item.InputDate.ToShortDateString()));

			codes.Add("typ_wyd", Global.OutputTypes.FirstOrDefault(x => x.Id == item.IdOutputType)?.Description);

			codes.Add("nr_boksu", item.Box);
			codes.Add("gmina", item.Commune);
			codes.Add("rejon", item.Region);
			// Counts both end days: input on the 1st and output on the 5th gives 4 plus 1, so 5.
			codes.Add("ile_dni", (item.OutputDate - item.InputDate).Days + 1);
			codes.Add("uwagi", item.OutputRemarks);
			codes.Add("odbierajacy", item.Customer);
			codes.Add("adres", item.Address);
			codes.Add("telefon", item.Phone);
			codes.Add("gatunek_plec_masc", Lines( item.Kind, item.SexDesc, item.Colour));
			codes.Add("chip_data", Lines(item.ChipNo, item.InputDate.ToShortDateString()));
			codes.Add("wydanie", OutputDesc(item.OutputDate, item.IdOutputType, item.Customer));

			return codes;
		}

		/// <summary>
		/// OutputDate is a plain date in this view, so the null check never fires for this class's
		/// own call. An unknown output type id leaves the description null.
		/// </summary>
		private string OutputDesc(DateTime? date, int? type, string customer)
		{
			if (date == null) return null;
			return Lines(
				date.Value.ToShortDateString(),
				Global.OutputTypes.FirstOrDefault(x => x.Id == type)?.Description,
				customer);
		}
	}
}
