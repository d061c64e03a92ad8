/*
 * Turns shelter records and the report view rows into flat string-keyed dictionaries, with one
 * class per record type and every class deriving from Codes<T>. Each class passes a short string
 * to the base constructor and overrides GetCodes to build a fresh dictionary for one item. The
 * values come straight from the item or come from resolving its ids and keys against the lookup
 * collections on Gui.Model.Global, which are read on every call. Those collections must therefore
 * be populated before any GetCodes runs, since LINQ calls on a null source throw
 * ArgumentNullException. Two pairs of classes pass the same base string: "stat" and "spac".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ellenia.Shelter.Gui.Model;
using Ellenia.Shelter.Services.Model.Config;
using Ellenia.Shelter.Services.Model.Events;
using Ellenia.Core.Service.Model.Reports;
using Ellenia.Shelter.Services.Model.Animals;
using Ellenia.Shelter.Services.Model.Statistics;

namespace Ellenia.Shelter.Gui.Reports
{
    /// <summary>
    /// Flattens an Output record, its optional customer and its three staff ids into one dictionary
    /// for a single item.
    /// </summary>
    public class OutputCodes : Codes<Output>
    {
        public OutputCodes()
            : base("wyd")
        {
        }

        /// <summary>
        /// Builds a new dictionary on every call. Keys must stay unique inside the initializer,
        /// because a repeated key makes the underlying Add throw ArgumentException at run time
        /// rather than at compile time.
        /// </summary>
        protected override IDictionary<string, object> GetCodes(Output item)
        {
            // Date is stored as the raw value, while Time becomes a short time string, so a
            // missing Time gives null. Each staff id is matched by a linear FirstOrDefault scan of
            // Global.Users, and an id with no match gives null through ?.Name. In "osoba", C#
            // concatenation treats null as empty, so an Output without a customer yields two
            // spaces, not null.
            return new Dictionary<string, object>
                       {
                           {"data", item.Date},
                           {"czas", item.Time?.ToShortTimeString()},
                           {"numer", item.Number},
                           {"typ", Gui.Model.Global.OutputTypes.FirstOrDefault(x => x.Id == item.IdOutputType)?.Description},
                           {
                               "osoba",
                               item.Customer?.Name + "  " + item?.Customer?.Address.FullAddress
                           },
                           {"osoba_nazwa", item.Customer?.Name},
                           {"osoba_dok", item.Customer?.DocNumber},
                           {"osoba_pesel", item.Customer?.Pesel},
                           {"osoba_woj", item.Customer?.Address.Voivodoship},
                           {"osoba_adres", item.Customer?.Address.FullAddress},
                           {"osoba_tel", item.Customer?.Phone},
                           {"osoba_email", item.Customer?.Email},
                           {"nota", item.Remarks},
                           {"kontrola", GetInspectionType(item)},
                           {"opis", item.Description},
                           {"adres_zw", item.AnimalAddress},
                           {"prac", Gui.Model.Global.Users.FirstOrDefault(x => x.Id == item.IdUser)?.Name},
                           {"prac1", Gui.Model.Global.Users.FirstOrDefault(x => x.Id == item.IdUser1)?.Name},
                           {"prac2", Gui.Model.Global.Users.FirstOrDefault(x => x.Id == item.IdUser2)?.Name}
                       };
        }

        /// <summary>
        /// Looks up the text for the Output's inspection type in Global.InspectionTypes and returns
        /// null when the key is absent. The ContainsKey check comes first so that the indexer never
        /// throws KeyNotFoundException for an unknown type.
        /// </summary>
        private string GetInspectionType(Output item)
        {
            if (Gui.Model.Global.InspectionTypes.ContainsKey(item.InspectionType))
            {
                return Gui.Model.Global.InspectionTypes[item.InspectionType];
            }
            return null;
        }
    }

    /// <summary>
    /// Flattens a Vaccination record, resolving its staff ids and vaccine id against the global
    /// lists.
    /// </summary>
    public class VaccinationCodes : Codes<Vaccination>
    {
        public VaccinationCodes()
            : base("szcz")
        {
        }

        /// <summary>
        /// "wazna_do" falls back to the fixed text "Trwała" when ValidDate has no value, so that
        /// entry is never null. "szczepionka" holds the matched vaccine object itself, or null,
        /// rather than a name string like the other lookups. Any code that reads it gets an object
        /// and must format it.
        /// </summary>
        protected override IDictionary<string, object> GetCodes(Vaccination item)
        {
            return new Dictionary<string, object>
                       {
                           {"data", item.Date},
                           {"czas", item.Time?.ToShortTimeString()},
                           {"numer", item.Number},
                           {"opis", item.Description},
                           {"prac", Gui.Model.Global.Users.FirstOrDefault(x => x.Id == item.IdUser)?.Name},
                           {"prac1", Gui.Model.Global.Users.FirstOrDefault(x => x.Id == item.IdUser1)?.Name},
                           {"rodzaj", item.Schema?.Name},
                           {"seria_numer", item.SerieAndNumber},
                           {"wazna_do", item.ValidDate?.ToShortDateString() ?? "Trwała"},
                           {"uwagi", item.Remarks},
                           {"szczepionka", Gui.Model.Global.Vaccines.FirstOrDefault(x => x.Id == item.IdVaccine)}
                       };
        }
    }

    /// <summary>
    /// Flattens a Cure record; it has the same shape as the vaccination mapping but without the
    /// vaccine fields.
    /// </summary>
    public class CureCodes : Codes<Cure>
    {
        public CureCodes()
            : base("med")
        {
        }

        /// <summary>
        /// "opis_leczenia" is filled from Remarks, while "opis" comes from Description, so the two
        /// texts stay separate in the output.
        /// </summary>
        protected override IDictionary<string, object> GetCodes(Cure item)
        {
            return new Dictionary<string, object>
                       {
                           {"data", item.Date},
                           {"czas", item.Time?.ToShortTimeString()},
                           {"numer", item.Number},
                           {"opis", item.Description},
                           {"prac", Gui.Model.Global.Users.FirstOrDefault(x => x.Id == item.IdUser)?.Name},
                           {"prac1", Gui.Model.Global.Users.FirstOrDefault(x => x.Id == item.IdUser1)?.Name},
                           {"rodzaj", item.Schema?.Name},
                           {"diagnoza", item.Diagnosis},
                           {"opis_leczenia", item.Remarks},
                       };
        }
    }

    /// <summary>
    /// Passes its own base string but contributes no keys for a CureItem.
    /// </summary>
    public class CureItemCodes : Codes<CureItem>
    {
        public CureItemCodes()
            : base("med_")
        {
        }

        /// <summary>
        /// Returns a new empty dictionary for every item, whatever its contents, so no CureItem
        /// field reaches the output.
        /// </summary>
        protected override IDictionary<string, object> GetCodes(CureItem item)
        {
            return new Dictionary<string, object>();
        }
    }

    /// <summary>
    /// Flattens an Inspection record, translating its result and next-inspection type through the
    /// global key/value collections.
    /// </summary>
    public class InspectionCodes : Codes<Inspection>
    {
        public InspectionCodes()
            : base("kont")
        {
        }

        /// <summary>
        /// "wynik" and "nast_typ" use FirstOrDefault over key/value pairs. When no key matches, the
        /// result is the default pair, whose Value is the default of the value type (null for a
        /// string). An unknown key therefore yields an empty entry instead of throwing. "nast_data"
        /// is passed raw, without formatting.
        /// </summary>
        protected override IDictionary<string, object> GetCodes(Inspection item)
        {
            return new Dictionary<string, object>
                       {
                           {"data", item.Date},
                           {"czas", item.Time?.ToShortTimeString()},
                           {"numer", item.Number},
                           {"opis", item.Description},
                           {"prac", Gui.Model.Global.Users.FirstOrDefault(x => x.Id == item.IdUser)?.Name},
                           {"prac1", Gui.Model.Global.Users.FirstOrDefault(x => x.Id == item.IdUser1)?.Name},
                           {"wynik", Gui.Model.Global.InspectionResults.FirstOrDefault(x => x.Key == item.Result).Value},
                           {"uwagi", item.Remarks},
                           {
                               "nast_typ",
                               Gui.Model.Global.InspectionTypes.FirstOrDefault(x => x.Key == item.NextInspectionType)
                                   .Value
                           },
                           {"nast_data", item.NextInspectionDate}
                       };
        }
    }

    /// <summary>
    /// Flattens a Walk record; its second person may come from a wider list than its first.
    /// </summary>
    public class WalkCodes : Codes<Walk>
    {
        public WalkCodes()
            : base("spac")
        {
        }

        /// <summary>
        /// "prac" is resolved only against Global.Users, but "prac1" is resolved against
        /// Global.UsersAndVolunteers, so an id found only among volunteers fills "prac1" and leaves
        /// "prac" null. A Type missing from WalksTypes gives a null "typ" through the default pair.
        /// </summary>
        protected override IDictionary<string, object> GetCodes(Walk item)
        {
            return new Dictionary<string, object>
                       {
                           {"data", item.Date},
                           {"czas", item.Time?.ToShortTimeString()},
                           {"opis", item.Description},
                           {"prac", Gui.Model.Global.Users.FirstOrDefault(x => x.Id == item.IdUser)?.Name},
                           {"prac1", Gui.Model.Global.UsersAndVolunteers.FirstOrDefault(x => x.Id == item.IdUser1)?.Name},
                           {"typ", Gui.Model.Global.WalksTypes.FirstOrDefault(x => x.Key == item.Type).Value}
                       };
        }
    }

    /// <summary>
    /// Flattens a Weighting record. "waga" carries the raw Weight value with no unit or formatting
    /// applied.
    /// </summary>
    public class WeightingCodes : Codes<Weighting>
    {
        public WeightingCodes()
            : base("waga")
        {
        }

        protected override IDictionary<string, object> GetCodes(Weighting item)
        {
            return new Dictionary<string, object>
                       {
                           {"data", item.Date},
                           {"czas", item.Time?.ToShortTimeString()},
                           {"opis", item.Description},
                           {"waga", item.Weight},
                           {"prac", Gui.Model.Global.Users.FirstOrDefault(x => x.Id == item.IdUser)?.Name},
                           {"prac1", Gui.Model.Global.Users.FirstOrDefault(x => x.Id == item.IdUser1)?.Name}
                       };
        }
    }

    /// <summary>
    /// Flattens a ChangeBox record. "poprzedni" and "biezacy" carry PrevBox and Box as stored, so
    /// both box values appear side by side.
    /// </summary>
    public class ChangeBoxCodes : Codes<ChangeBox>
    {
        public ChangeBoxCodes()
            : base("boks")
        {
        }

        protected override IDictionary<string, object> GetCodes(ChangeBox item)
        {
            return new Dictionary<string, object>
                       {
                           {"data", item.Date},
                           {"czas", item.Time?.ToShortTimeString()},
                           {"opis", item.Description},
                           {"poprzedni", item.PrevBox},
                           {"biezacy", item.Box},
                           {"prac", Gui.Model.Global.Users.FirstOrDefault(x => x.Id == item.IdUser)?.Name},
                           {"prac1", Gui.Model.Global.Users.FirstOrDefault(x => x.Id == item.IdUser1)?.Name}
                       };
        }
    }

    /// <summary>
    /// Flattens a Notification record together with its optional customer and its notification
    /// type.
    /// </summary>
    public class NotificationCodes : Codes<Notification>
    {
        public NotificationCodes()
            : base("zgl")
        {
        }

        /// <summary>
        /// As in the Output mapping, "osoba" is name plus two spaces plus address, and the result
        /// is just the two spaces when Customer is null. The type text is the Value of the matching
        /// pair, or null when IdNotificationType has no entry.
        /// </summary>
        protected override IDictionary<string, object> GetCodes(Notification item)
        {
            return new Dictionary<string, object>
                       {
                           {"data", item.Date},
                           {"czas", item.Time?.ToShortTimeString()},
                           {"numer", item.Number},
                           {"opis", item.Description},
                           {
                               "typ",
                               Gui.Model.Global.NotificationTypes.FirstOrDefault(x => x.Key == item.IdNotificationType).Value
                           },
                           {
                               "osoba",
                               item.Customer?.Name + "  " + item.Customer?.Address.FullAddress
                           },
                           {"osoba_nazwa", item.Customer?.Name},
                           {"osoba_adres", item.Customer?.Address.FullAddress},
                           {"nota", item.Remarks},
                           {"prac", Gui.Model.Global.Users.FirstOrDefault(x => x.Id == item.IdUser)?.Name},
                           {"prac1", Gui.Model.Global.Users.FirstOrDefault(x => x.Id == item.IdUser1)?.Name},
                       };
        }
    }

    /// <summary>
    /// Maps a NotificationView row, whose fields already arrive as prepared values, so only the
    /// notification type needs a global lookup.
    /// </summary>
    public class NotificationRegistryCodes : Codes<NotificationView>
    {
        public NotificationRegistryCodes()
            : base("zw")
        {
        }

        /// <summary>
        /// "zglaszajacy" takes item.Customer as it is on the view, unlike the record mappings,
        /// which split the customer into name and address. "data_zgl" and "data_ur" are passed raw.
        /// </summary>
        protected override IDictionary<string, object> GetCodes(NotificationView item)
        {
            return new Dictionary<string, object>
                       {
                           {"nazwa", item.Name},
                           {"chip", item.ChipNo},
                           {"gatunek", item.Kind},
                           {"rasa", item.Race},
                           {"masc", item.Colour},
                           {"rozmiar", item.Size},
                           {"plec", item.SexDesc},
                           {"wiek", item.Age},
                           {"data_ur", item.DateOfBirth},
                           {"gmina", item.Commune},
                           {"rejon", item.Region},
                           {"zglaszajacy", item.Customer},
                           {"opis", item.Description},
                           {"data_zgl", item.NotificationDate},
                           {"numer_zgl", item.NotificationNo},
                           {"typ_zgl", Gui.Model.Global.NotificationTypes.FirstOrDefault(x => x.Key == item.IdNotificationType).Value},
                           {"uwagi", item.NotificationRemarks},
                       };
        }
    }

    /// <summary>
    /// Holds string constants in three groups that share a leading word before the dash. None of
    /// the mapping classes in this file reads them, so renaming one changes only the code that
    /// refers to the constant.
    /// </summary>
    public class ReportNames
    {
        public const string ANIMAL_REGISTRY = "Rejestry - zwierzęta w schronisku";
        public const string ANIMAL_REGISTRY_OUT = "Rejestry - zwierzęta wydane";
        public const string NOTIFICATION_REGISTRY = "Rejestry - zgłoszenia";

        public const string ANIMAL_CARD = "Karta zwierzęcia";
        public const string ANIMAL_CARD_INPUT_OUTPUTS = "Karta zwierzęcia - przyjęcia, wydania";
        public const string ANIMAL_CARD_CHANGE_BOXES = "Karta zwierzęcia - zmiany boksów";
        public const string ANIMAL_CARD_WEIGHTING = "Karta zwierzęcia - ważenie";
        public const string ANIMAL_CARD_VACCINATIONS = "Karta zwierzęcia - szczepienia";
        public const string ANIMAL_CARD_CURES = "Karta zwierzęcia - leczenie";
        public const string ANIMAL_CARD_WALKS = "Karta zwierzęcia - wyprowadzenia";

        public const string STATISTICS_INPUTS_OUTPUTS = "Statystyki - przyjęcia i wydania";
        public const string STATISTICS_STATE = "Statystyki - stan zwierząt";
    }

    /// <summary>
    /// Maps StatisticItemView rows, indenting each description by its level.
    /// </summary>
    public class StatisticsCodes : Codes<StatisticItemView>
    {
        public StatisticsCodes()
            : base("stat")
        {
        }

        /// <summary>
        /// "ilosc" carries Count unchanged. "opis" goes through Description, so a nested row shows
        /// with leading tabs.
        /// </summary>
        protected override IDictionary<string, object> GetCodes(StatisticItemView item)
        {
            return new Dictionary<string, object>
                       {
                           {"opis", Description(item)},
                           { "ilosc", item.Count }
                       };
        }

        /// <summary>
        /// Adds one tab for Level 1 and two tabs for Level 2, and leaves the text unchanged for any
        /// other level, including 0 and anything above 2. For example, Level 2 with "Psy" gives
        /// "\t\tPsy", and Level 3 with "Psy" gives "Psy".
        /// </summary>
        private string Description(StatisticItemView item)
        {
            if (item.Level == 1)
            {
                return "\t" + item.Description;
            }
            if (item.Level == 2)
            {
                return "\t\t" + item.Description;
            }

            return item.Description;
        }
    }

    /// <summary>
    /// Uses the same base string "stat" as StatisticsCodes but supplies different keys. Templates
    /// fed by the two classes must therefore expect "ilosc1" to "ilosc3" and "wiek" here, rather
    /// than "ilosc".
    /// </summary>
    public class AnimalStateStatisticCodes : Codes<AnimalStateStatisticView>
    {
        public AnimalStateStatisticCodes()
            : base("stat")
        {
        }

        /// <summary>
        /// Passes the three counts and Age as they are, and the description carries no level
        /// indentation.
        /// </summary>
        protected override IDictionary<string, object> GetCodes(AnimalStateStatisticView item)
        {
            return new Dictionary<string, object>
                       {
                           {"opis", item.Description},
                           {"ilosc1", item.Count1 },
                           { "ilosc2", item.Count2 },
                           { "ilosc3", item.Count3 },
                           { "wiek", item.Age }
                       };
        }
    }

    /// <summary>
    /// Maps VaccinationView report rows, which already carry the animal and vaccine fields
    /// directly.
    /// </summary>
    public class VaccinationViewCodes : Codes<VaccinationView>
    {
        public VaccinationViewCodes()
            : base("sz")
        {
        }

        /// <summary>
        /// "szczepionka" concatenates Symbol, " - " and Description, with null parts counted as
        /// empty. For example, Symbol "X" with a null Description gives "X - ", and both null give
        /// " - ". The sex and age texts come from the Animal helpers, applied to the raw Sex and
        /// DateOfBirth.
        /// </summary>
        protected override IDictionary<string, object> GetCodes(VaccinationView item)
        {
            return new Dictionary<string, object>
                       {
                           {"data", item.Date },
                           { "termin", item.ValidDate },
                           { "lekarz", item.UserName },
                           { "seria_nr", item.SerieAndNumber },
                           { "rodzaj", item.Schema },
                           { "szczepionka", item.Symbol + " - " + item.Description},
                           { "chip", item.ChipNo },
                           { "nazwa", item.AnimalName },
                           { "rasa", item.Race},
                           { "gatunek", item.Kind },
                           { "plec", Animal.GetSexInfo(item.Sex)},
                           { "wiek", Animal.GetAgeInfo(item.DateOfBirth) }
                       };
        }
    }

    /// <summary>
    /// Maps CureView report rows in the same style as VaccinationViewCodes.
    /// </summary>
    public class CureViewCodes : Codes<CureView>
    {
        public CureViewCodes()
            : base("le")
        {
        }

        /// <summary>
        /// "leczenie" comes from Remarks, and "diagnoza" comes from Diagnosis. Sex and age are
        /// rendered through the same Animal helpers as the other view mappings.
        /// </summary>
        protected override IDictionary<string, object> GetCodes(CureView item)
        {
            return new Dictionary<string, object>
                       {
                           {"data", item.Date},
                           { "lekarz", item.UserName },
                           { "diagnoza", item.Diagnosis },
                           { "rodzaj", item.Schema },
                           { "leczenie", item.Remarks },
                           { "chip", item.ChipNo },
                           { "nazwa", item.AnimalName },
                           { "rasa", item.Race },
                           { "gatunek", item.Kind },
                           { "plec", Animal.GetSexInfo(item.Sex) },
                           { "wiek", Animal.GetAgeInfo(item.DateOfBirth)}
                       };
        }
    }

    /// <summary>
    /// Maps InspectionView report rows, including animal and customer name and address fields.
    /// </summary>
    public class InspectionViewCodes : Codes<InspectionView>
    {
        public InspectionViewCodes()
            : base("in")
        {
        }

        /// <summary>
        /// "wynik" uses Where, Select and FirstOrDefault, which yields the default of the value
        /// type (null for a string) when no key matches. "typ_nast" is passed as stored on the view
        /// and is not translated through InspectionTypes, unlike "nast_typ" in InspectionCodes.
        /// </summary>
        protected override IDictionary<string, object> GetCodes(InspectionView item)
        {
            return new Dictionary<string, object>
                       {
                           {"data", item.Date },
                           { "prac", item.UserName },
                           { "data_nast", item.NextInspectionDate },
                           { "typ_nast", item.NextInspectionType },
                           { "rodzaj", item.Schema },
                           { "wynik", Gui.Model.Global.InspectionResults.Where(x => x.Key == item.Result).Select(x => x.Value).FirstOrDefault() },
                           { "opis", item.Remarks },
                           { "chip", item.ChipNo },
                           { "zw_nazwa", item.AnimalName },
                           { "zw_adres", item.AnimalAddress},
                           { "os_nazwa", item.CustomerName },
                           { "os_adres", item.CustomerAddress },
                           { "rasa", item.Race },
                           { "plec", Animal.GetSexInfo(item.Sex) },
                           { "wiek", Animal.GetAgeInfo(item.DateOfBirth)}
                       };
        }
    }

    /// <summary>
    /// Uses the same base string "spac" as WalkCodes but reads a WalksView row with different keys,
    /// such as "chip", "nazwa" and "gatunek".
    /// </summary>
    public class WalksViewCodes : Codes<WalksView>
    {
        public WalksViewCodes()
            : base("spac")
        {
        }

        /// <summary>
        /// "typ" checks ContainsKey before indexing WalksTypes, so an unknown Type yields null
        /// instead of throwing KeyNotFoundException. This has the same effect as the FirstOrDefault
        /// form used in WalkCodes.
        /// </summary>
        protected override IDictionary<string, object> GetCodes(WalksView item)
        {
            return new Dictionary<string, object>
                       {
                           {"data", item.Date },
                           {"prac", item.UserName},
                           {"typ", Gui.Model.Global.WalksTypes.ContainsKey(item.Type) ? Gui.Model.Global.WalksTypes[item.Type] : null },
                           { "opis", item.Remarks },
                           { "chip", item.ChipNo },
                           { "nazwa", item.AnimalName },
                           { "gatunek", item.Kind },
                           { "plec", Animal.GetSexInfo(item.Sex) }
                       };
        }
    }
}
