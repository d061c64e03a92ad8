/*
 * Builds the register-row values for one AnimalInView under the "zw" prefix, covering the input
 * and, when present, the output of the animal. The optional Period given to the constructor
 * affects only the day count. ile_dni counts the days inside that period, while ile_dni_lacznie
 * copies the view's own total.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ellenia.Core.Service.Model.Reports;
using Ellenia.Shelter.Gui.Model;
using Ellenia.Shelter.Services.Model.Animals;
using Ellenia.Shelter.Services.Model.Statistics;

namespace Ellenia.Shelter.Gui.Reports
{
	public class AnimalRegistryInCodes : Codes<AnimalInView>
	{
		private readonly Period _period;

		public AnimalRegistryInCodes(Period period) : base("zw")
		{
			_period = period;
		}

		protected override IDictionary<string, object> GetCodes(AnimalInView item)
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
			codes.Add("nr_przy", item.InputNo);
			codes.Add("data_przy", item.InputDate);
			codes.Add("typ_przy", Global.InputTypes.FirstOrDefault(x => x.Id == item.IdInputType)?.Description);
			codes.Add("nr_wyd", item.OutputNo);
			codes.Add("data_wyd", item.OutputDate);
			codes.Add("typ_wyd", Global.OutputTypes.FirstOrDefault(x => x.Id == item.IdOutputType)?.Description);
			codes.Add("nr_boksu", item.Box);
			codes.Add("gmina", item.Commune);
			codes.Add("rejon", item.Region);
			codes.Add("ile_dni", DaysInPeriod(item));
			codes.Add("ile_dni_lacznie", item.Days);
			codes.Add("kwaran", item.Quarantine);
			codes.Add("zglaszajacy", item.Customer);
			codes.Add("sterylizacja", CastrationDesc(item.Castration, false));
			codes.Add("sterylizacja_opis", CastrationDesc(item.Castration, true));
			codes.Add("odrobaczanie", item.Deworming);
			codes.Add("odrobaczanie_opis", item.Deworming.HasValue ? Lines(item.Deworming.Value.ToShortDateString(), "odrobaczanie") : null);
			codes.Add("gatunek_plec_masc", Lines(item.Kind, item.SexDesc, item.Colour));
			codes.Add("chip_data", Lines(item.ChipNo, item.InputDate.ToShortDateString()));
			codes.Add("wydanie", OutputDesc(item.OutputDate, item.IdOutputType, item.CustomerOut));

			return codes;
		}

		/// <summary>
		/// Clips the stay to the period and counts both end days. The end is Utils.Min of the
		/// period end and the output date, or of the period end and today while there is no output
		/// date; the start is Utils.Max of the period start and the input date. For a period of
		/// 1–31 March, input on 10 March and output on 20 April, that is 31 March minus 10 March,
		/// 21 days, plus 1, so 22. With no period it returns item.Days.
		/// </summary>
		private int DaysInPeriod(AnimalInView item)
		{
			return _period != null ? (Utils.Min(_period.To, item.OutputDate ?? DateTime.Today) - Utils.Max(_period.From, item.InputDate)).Days + 1 : item.Days;
		}

		/// <summary>
		/// Returns null without an output date. Otherwise it passes to Lines the date, the output
		/// type description (null if the id is unknown) and the receiving customer.
		/// </summary>
		private string OutputDesc(DateTime? date, int? type, string customer)
		{
			if (date == null) return null;
			return Lines(
				date.Value.ToShortDateString(),
				Global.OutputTypes.FirstOrDefault(x => x.Id == type)?.Description,
				customer);
		}

		private string CastrationDesc(DateTime? date, bool withDesc)
		{
			if (date == null) return null;

			var text = date == new DateTime(1900, 1, 1) ? "nieznana" : date.Value.ToShortDateString();
			return withDesc ? Lines(text, "kastracja/sterylizacja") : text;
		}
	}
}
