/*
 * Builds the named values for one animal view item. It passes "bsz" to the Codes base constructor
 * and supplies the values through its GetCodes override.
 */
using Ellenia.Core.Service.Model.Reports;
using Ellenia.Shelter.Services.Model.Animals;
using Ellenia.Shelter.Services.Model.Statistics;
using System.Collections.Generic;

namespace Ellenia.Shelter.Gui.Reports
{
    public class AnimalNoVaccinationCodes : Codes<AnimalNoVaccinationView>
    {
        public AnimalNoVaccinationCodes()
            : base("bsz")
        { }

        protected override IDictionary<string, object> GetCodes(AnimalNoVaccinationView item)
        {
            // A new dictionary is built on each call. Age and sex come from Animal helper methods.
            // The date of birth appears both raw and as age info. The vaccine validity date
            // becomes a short date string, or null when it has no value.
            return new Dictionary<string, object>
            {
                { "nazwa", item.Name },
                { "gatunek", item.Kind },
                { "chip", item.ChipNo },
                { "rasa", item.Race },
                { "wiek", Animal.GetAgeInfo(item.DateOfBirth) },
                { "data_ur", item.DateOfBirth },
                { "plec", Animal.GetSexInfo(item.Sex) },
                { "nr_boksu", item.Box }, 
                { "pop_symbol", item.VaccineSymbol },
                { "pop_opis", item.VaccineDescription },
                { "pop_wazna_do", item.VaccineValidDate.HasValue ? item.VaccineValidDate.Value.ToShortDateString() : null }
            };
        }
    }
}
