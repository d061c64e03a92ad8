/*
 * Defines the shelter's animal record and two flattened views of an animal's stay, one for
 * admission and one for release, plus a few small helpers that format data for display. The views
 * compute their age text by calling the static Animal.GetAgeInfo against their own output date, so
 * all three types share one rule for turning a birth date into Polish age text. The sex and weight
 * text is computed locally in each view, while chip-number validation is a separate static check
 * on Animal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ellenia.Core.Services.Model;
using Ellenia.Shelter.Services.Model.Events;

namespace Ellenia.Shelter.Services.Model.Animals
{
    /// <summary>
    /// Serializable animal record that holds foreign-key ids for its box, kind and dictionary
    /// entries, along with free-text fields and its list of events.
    /// </summary>
    [Serializable]
    public class Animal
    {
        // Status
        public const int IN = 1;
        public const int OUT = 10;

        /// <summary>
        /// Starts Events as an empty list so new records can be given events without a null check;
        /// assigning null later through the setter is still possible.
        /// </summary>
        public Animal()
        {
            Events = new List<Event>();
        }

        public int Id { get; set; }

        public int Status { get; set; }

        public string ChipNo { get; set; }

        public string Name { get; set; }

        public int IdBox { get; set; }

        public int IdKind { get; set; }

        public int? IdRace { get; set; }

        public int? IdRegion { get; set; }

        public int? IdCommune { get; set; }

        public int? IdColour { get; set; }

        public int? IdParameter { get; set; }

        public int? IdSize { get; set; }

        public int? IdPicture { get; set; }

        public int? IdPicture2 { get; set; }

        public int? IdCondition { get; set; }

        public int Sex { get; set; }

        public DateTime? DateOfBirth { get; set; }

        public decimal? Weight { get; set; }

        public string Description { get; set; }

        public string Note { get; set; }

        public DateTime? Castration { get; set; }

        public DateTime? Deworming { get; set; }

        public string Preferences { get; set; }

        public string Parameter1 { get; set; }

        public string Parameter2 { get; set; }

        public string Parameter3 { get; set; }

        public string Parameter4 { get; set; }

        public string Parameter5 { get; set; }

        public int Mark { get; set; }

        public IList<Event> Events { get; set; }

        /// <summary>
        /// Age text measured against today; it is recomputed on every read, so it changes as the
        /// calendar moves on.
        /// </summary>
        public string Age
        {
            get
            {
                return GetAgeInfo(DateOfBirth);
            }
        }

        /// <summary>
        /// Convenience overload that pins the reference date to today.
        /// </summary>
        public static string GetAgeInfo(DateTime? dateOfBirth)
        {
            return GetAgeInfo(dateOfBirth, DateTime.Today);
        }

        /// <summary>
        /// Returns null when there is no birth date, and uses today when toDate is null, so views
        /// with an open stay can pass their nullable output date straight in.
        /// </summary>
        public static string GetAgeInfo(DateTime? dateOfBirth, DateTime? toDate)
        {
            if (!dateOfBirth.HasValue) return null;

            var refDate = toDate ?? DateTime.Today;

            // Counts calendar months only and ignores the day of the month: birth in month 3 and
            // reference month 9 of the following year gives (1*12)+9-3 = 18, whatever the days
            // are.
            var months = ((refDate.Year - dateOfBirth.Value.Year) * 12) + refDate.Month - dateOfBirth.Value.Month;
            // Ages under a year map to fixed Polish strings, one per month count from 0 to 11.
            switch (months)
            {
                case 0: return "poniżej miesiąca";
                case 1: return "1 miesiąc";
                case 2: return "2 miesiące";
                case 3: return "3 miesiące";
                case 4: return "4 miesiące";
                case 5: return "5 miesięcy";
                case 6: return "6 miesięcy";
                case 7: return "7 miesięcy";
                case 8: return "8 miesięcy";
                case 9: return "9 miesięcy";
                case 10: return "10 miesięcy";
                case 11: return "11 miesięcy";
                default:
                    // From 12 to 30 months, half years are shown: 18 gives year 1 and extraMonths
                    // 6, so "1,5 roku"; 13 gives "1 rok"; 24 gives "2 lata"; 30 gives "2,5 roku".
                    if (months >= 12 && months <= 30)
                    {
                        var extraMonths = months % 12;
                        var year = months / 12;
                        return extraMonths < 6 ? String.Format("{0} {1}", year, year == 1 ? "rok" : "lata") : String.Format("{0},5 roku", year);
                    }
                    else
                    {
                        // From 31 months on, only whole years are shown, using integer division:
                        // 31 gives "2 lata" and 60 gives "5 lat". Negative counts, from a birth
                        // date after the reference date, also land here; -5 gives year 0.
                        var year = months / 12;
                        return String.Format("{0} {1}", year, year <= 4 ? "lata" : "lat");
                    }
            }
        }

        /// <summary>
        /// Only the value 1 maps to the male word, and any other value, including 0, maps to the
        /// female word.
        /// </summary>
        public static string GetSexInfo(int sex)
        {
            return sex == 1 ? "samiec" : "samica";
        }

        /// <summary>
        /// Accepts only a 15-character string in which every character passes char.IsDigit, which
        /// also accepts non-ASCII Unicode decimal digits.
        /// </summary>
        public static bool IsValidChip(string id)
        {
            return !string.IsNullOrEmpty(id) && id.Length == 15 && id.All(char.IsDigit);
        }
    }

    /// <summary>
    /// Flat row that pairs an animal id with its chip, name, kind and race names and a Number, for
    /// lookups by identifier.
    /// </summary>
    [Serializable]
    public class AnimalIdentifiersView
    {
        public int Id { get; set; }

        public int Type { get; set; }

        public int IdAnimal { get; set; }

        public Number Number { get; set; }

        public string ChipNo { get; set; }

        public string Name { get; set; }

        public string Kind { get; set; }

        public string Race { get; set; }
    }

    /// <summary>
    /// Read model of an admission that carries both the ids and display names of related
    /// dictionaries, along with input and optional output data.
    /// </summary>
    [Serializable]
    public class AnimalInView
    {
        public int Id { get; set; }

        public int IdCompany { get; set; }

        public string ChipNo { get; set; }

        public string Name { get; set; }

        public int IdBox { get; set; }

        public string Box { get; set; }

        public int IdKind { get; set; }

        public string Kind { get; set; }

        public int IdRace { get; set; }

        public string Race { get; set; }

        public int Sex { get; set; }

        /// <summary>
        /// Uses the same rule as Animal.GetSexInfo: 1 is male and anything else is female.
        /// </summary>
        public string SexDesc
        {
            get { return Sex == 1 ? "samiec" : "samica"; }
        }

        public DateTime? DateOfBirth { get; set; }

        public int IdColour { get; set; }

        public string Colour { get; set; }

        public int IdParameter { get; set; }

        public string Parameter { get; set; }

        public int IdSize { get; set; }

        public string Size { get; set; }

        public decimal? Weight { get; set; }

        /// <summary>
        /// Formats the weight with N2 in the current culture, for example 12.5 becomes "12.50 kg"
        /// under an invariant-style culture; it returns null when there is no weight.
        /// </summary>
        public string WeightDesc
        {
            get { return Weight.HasValue ? string.Format("{0:N2} kg", Weight) : null; }
        }

        public int IdRegion { get; set; }

        public string Region { get; set; }

        public int IdCommune { get; set; }

        public string Commune { get; set; }

        public string Description { get; set; }

        public int? IdInputType { get; set; }

        public DateTime InputDate { get; set; }

        public Number InputNo { get; set; }

        public int? IdOutputType { get; set; }

        public DateTime? OutputDate { get; set; }

        public Number OutputNo { get; set; }

        public int IdCustomer { get; set; }

        public string Customer { get; set; }

        public string CustomerOut { get; set; }

        public string Preferences { get; set; }

        public DateTime? Castration { get; set; }

        public DateTime? Deworming { get; set; }

        public DateTime? Quarantine { get; set; }

        /// <summary>
        /// Age is taken at release when OutputDate is set, and otherwise at today through
        /// GetAgeInfo's fallback.
        /// </summary>
        public string Age
        {
            get { return Animal.GetAgeInfo(DateOfBirth, OutputDate); }
        }

        /// <summary>
        /// Counts days inclusively: entry and exit on the same day give 1. The subtraction includes
        /// the time of day and .Days truncates, so a time component on InputDate can reduce the
        /// count.
        /// </summary>
        public int Days
        {
            get { return ((OutputDate ?? DateTime.Today) - InputDate).Days + 1; }
        }
    }

    /// <summary>
    /// Read model of a release, which adds the customer contact data, output remarks and
    /// post-adoption inspection fields to the animal data.
    /// </summary>
    [Serializable]
    public class AnimalOutView
    {
        public int Id { get; set; }

        public int IdAnimal { get; set; }

        public int IdCompany { get; set; }

        public string ChipNo { get; set; }

        public string Name { get; set; }

        public int IdBox { get; set; }

        public string Box { get; set; }

        public int IdKind { get; set; }

        public string Kind { get; set; }

        public int IdRace { get; set; }

        public string Race { get; set; }

        public int Sex { get; set; }

        public string SexDesc
        {
            get { return Sex == 1 ? "samiec" : "samica"; }
        }

        public DateTime? DateOfBirth { get; set; }

        public DateTime? OutputDateOfBirth { get; set; }

        public int IdColour { get; set; }

        public string Colour { get; set; }

        public int IdParameter { get; set; }

        public string Parameter { get; set; }

        public int IdSize { get; set; }

        public string Size { get; set; }

        public decimal? Weight { get; set; }

        public string WeightDesc
        {
            get { return Weight.HasValue ? string.Format("{0:N2} kg", Weight) : null; }
        }

        public int IdRegion { get; set; }

        public string Region { get; set; }

        public int IdCommune { get; set; }

        public string Commune { get; set; }

        public string Description { get; set; }

        public DateTime InputDate { get; set; }

        public DateTime OutputDate { get; set; }

        public Number InputNo { get; set; }

        public Number OutputNo { get; set; }

        public string OutputRemarks { get; set; }

        public int? OutputUser { get; set; }

        public int IdCustomer { get; set; }

        public string Customer { get; set; }

        public string Address { get; set; }

        public string Phone { get; set; }

        public string Preferences { get; set; }

        /// <summary>
        /// OutputDate is not nullable here, so age is always measured at the release date, using
        /// DateOfBirth rather than OutputDateOfBirth.
        /// </summary>
        public string Age
        {
            get { return Animal.GetAgeInfo(DateOfBirth, OutputDate); }
        }

        public int? IdOutputType { get; set; }

        public int? IdOutputSchema { get; set; }

        public int InspectionType { get; set; }

        public int InspectionResult { get; set; }

        public DateTime? InspectionDate { get; set; }

        public int Mark { get; set; }
    }
}
