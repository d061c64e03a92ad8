/*
 * Builds the register-row values for one AnimalView under the "zw" prefix. Besides copying the
 * view's fields, it resolves the input type through Global.InputTypes, counts the days since
 * input, and formats the castration and deworming dates. It also combines some fields into
 * multi-part values through the base class's Lines helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ellenia.Core.Service.Model.Reports;
using Ellenia.Shelter.Gui.Model;
using Ellenia.Shelter.Services.Model.Animals;

namespace Ellenia.Shelter.Gui.Reports
{
	public class AnimalRegistryCodes : Codes<AnimalView>
	{
		public AnimalRegistryCodes() : base("zw")
		{
		}

		protected override IDictionary<string, object> GetCodes(AnimalView item)
		{
			var codes =  new Dictionary<string, object>();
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

			codes.Add("nr_przy", item.InputNo);
			codes.Add("data_przy", item.InputDate);
			codes.Add("typ_przy", Global.InputTypes.FirstOrDefault(x => x.Id == item.IdInputType)?.Description);

			codes.Add("nr_boksu", item.Box);
			codes.Add("kwaran", item.Quarantine);
			codes.Add("gmina", item.Commune);
			codes.Add("rejon", item.Region);
			codes.Add("zglaszajacy", item.Customer);

			// Counts whole days from input to today, with the input day counting as zero: input on
			// the 1st and today the 5th gives 4.
			codes.Add("ile_dni", (DateTime.Today - item.InputDate).Days);


			codes.Add("sterylizacja", CastrationDesc(item.Castration, false));
			codes.Add("sterylizacja_opis", CastrationDesc(item.Castration, true));
			codes.Add("odrobaczanie", item.Deworming);
			codes.Add("odrobaczanie_opis", item.Deworming.HasValue ? Lines(item.Deworming.Value.ToShortDateString(), "odrobaczanie") : null);

			codes.Add("gatunek_plec_masc", Lines( item.Kind, item.SexDesc, item.Colour));
			codes.Add("chip_data", Lines(item.ChipNo, item.InputDate.ToShortDateString()));
			return codes;
		}

		/// <summary>
		/// Returns null when no date is set. A date of 1 January 1900 is printed as a fixed word
		/// instead of a date, and withDesc adds a second part through Lines.
		/// </summary>
		private string CastrationDesc(DateTime? date, bool withDesc)
		{
			if (date == null) return null;

			var text = date == new DateTime(1900, 1, 1) ? "nieznana" : date.Value.ToShortDateString();
			return withDesc ? Lines(text, "kastracja/sterylizacja") : text;
		}
	}
}
