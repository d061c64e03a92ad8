/*
 * Holds the shelter's configuration types: dictionary items, operation schemes and vaccines. It
 * also holds the permission catalogue. Each Scheme subclass sets its own Type code and Polish
 * label in its constructor, and some also fix a numbering type. Through overrides, each subclass
 * reports whether it can be duplicated and gives a sort key that is its Type times 1000, except
 * WalkScheme, which keeps the base sort key. Vaccine turns a validity code into an expiry date.
 * Permissions declares string identifiers and builds a fresh tree of Permission objects on every
 * read of All, and JoinPermissions hands that tree to the base class.
 */
using System;
using Ellenia.Core.Services.Model.Config;
using Ellenia.Core.Services.Model.Security;
using System.Collections.Generic;
using Ellenia.Core.Services.Model;

namespace Ellenia.Shelter.Services.Model.Config
{
    /// <summary>
    /// Dictionary item for regions, with an ordering key in Sequence and a display text.
    /// </summary>
    [Serializable]
    public class Region : IDictionaryItem
    {
        public int Id { get; set; }

        public int Sequence { get; set; }

        public string Description { get; set; }
    }

    /// <summary>
    /// Scheme for post-adoption inspections with Type 6. Each instance fixes Type and TypeDesc in
    /// its constructor, so callers should not expect to change them by choosing a subclass.
    /// </summary>
    [Serializable]
    public class InspectionScheme : Scheme
    {
        public InspectionScheme()
        {
            Type = 6;
            TypeDesc = "Kontrola";
        }

        /// <summary>
        /// Inspection schemes may be duplicated.
        /// </summary>
        public override bool CanDuplicate
        {
            get { return true; }
        }

        /// <summary>
        /// As for the other schemes, DefaultSortBy is the scheme Type multiplied by 1000, which
        /// keeps the types grouped in order.
        /// </summary>
        public override int DefaultSortBy
        {
            get { return 6000; }
        }
    }

    /// <summary>
    /// Scheme for notifications with Type 3, numbered as a sequence. NotificationType picks between
    /// the FIND and LOSS constants.
    /// </summary>
    [Serializable]
    public class NotificationScheme : Scheme
    {
        /// <summary>
        /// Values for NotificationType.
        /// </summary>
        public const int FIND = 1;

        public const int LOSS = 2;

        /// <summary>
        /// New notification schemes default to LOSS, so a scheme meant for found animals must set
        /// NotificationType explicitly.
        /// </summary>
        public NotificationScheme()
        {
            Type = 3;
            TypeDesc = "Zgłoszenia";
            NumberType = NumberingType.Sequence;
            NotificationType = LOSS;
        }

        public int NotificationType { get; set; }

        /// <summary>
        /// Notification schemes are not duplicable, unlike the admission, release, vaccination,
        /// cure and inspection schemes.
        /// </summary>
        public override bool CanDuplicate
        {
            get { return false; }
        }

        public override int DefaultSortBy
        {
            get { return 3000; }
        }
    }

    /// <summary>
    /// Scheme for vaccinations with Type 4. Vaccines is a free-text field, and nothing here parses
    /// it.
    /// </summary>
    [Serializable]
    public class VaccinationScheme : Scheme
    {
        public VaccinationScheme()
        {
            Type = 4;
            TypeDesc = "Szczepienia";
        }

        public override bool CanDuplicate
        {
            get { return true; }
        }

        public int Kind { get; set; }

        public bool IsRequired { get; set; }

        public string Vaccines { get; set; }

        public override int DefaultSortBy
        {
            get { return 4000; }
        }
    }

    /// <summary>
    /// Dictionary item for animal sizes, with the same shape as Region.
    /// </summary>
    [Serializable]
    public class Size : IDictionaryItem
    {
        public int Id { get; set; }

        public int Sequence { get; set; }

        public string Description { get; set; }
    }

    /// <summary>
    /// Vaccine definition whose Validity code decides how long a vaccination remains valid.
    /// </summary>
    [Serializable]
    public class Vaccine
    {
        public int Id { get; set; }

        public string Symbol { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Code from 0 to 4, matching the keys of Validities and the cases in GetValidity.
        /// </summary>
        public int Validity { get; set; }

        /// <summary>
        /// Builds a new code-to-label dictionary on each read, suitable for filling a selection
        /// list. Edits to the returned dictionary do not persist.
        /// </summary>
        public IDictionary<int, string> Validities
        {
            get
            {
                return new Dictionary<int, string>
                {
                    { 0, "Trwała" },
                    { 1, "6 miesięcy" },
                    { 2, "12 miesięcy" },
                    { 3, "18 miesięcy" },
                    { 4, "24 miesiące" }
                };
            }
        }

        /// <summary>
        /// Returns the expiry date for a vaccination given on date, or null for code 0 and for any
        /// code outside 1 to 4.
        /// </summary>
        public DateTime? GetValidity(DateTime date)
        {
            switch (Validity)
            {
                // AddMonths clamps to the last valid day, so a vaccination on day 31 plus 6 months
                // lands on the last day of a shorter target month.
                case 1: return date.AddMonths(6);
                case 2: return date.AddMonths(12);
                case 3: return date.AddMonths(18);
                case 4: return date.AddMonths(24);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Display text "Symbol - Description"; a null part is concatenated as empty.
        /// </summary>
        public override string ToString()
        {
            return Symbol + " - " + Description;
        }
    }

    /// <summary>
    /// Permission catalogue. The string constants are identifiers compared elsewhere, and All
    /// builds the hierarchy shown to users.
    /// </summary>
    public class Permissions : CorePermissions
    {
        #region permission identifiers

        //////////////
        // ANIMALS //
        //////////////
        public const string ANIMALS = "1";

        /// <summary>
        /// Several constants share a string value: the ANIMALS group and its registry entries all
        /// equal "1", so any check against one of them also passes for the others.
        /// </summary>
        public const string ANIMALS_REGISTRY_IN = "1";

        public const string ANIMALS_REGISTRY_OUT = "1";

        public const string ANIMALS_INPUT = "10";

        public const string ANIMALS_VACCINATION = "11";

        public const string ANIMALS_CURE = "12";

        public const string ANIMALS_INSPECTION = "13";

        public const string ANIMALS_ANNOTATIONS = "14";

        public const string ANIMALS_CHANGE_DATA = "15";

        public const string ANIMALS_CHANGE_BOX = "16";

        public const string ANIMALS_OUTPUT = "17";

        public const string ANIMALS_DELETE = "18";

        public const string ANIMALS_DELETE_LAST = "19";

        public const string ANIMALS_PRINT = "20";

        public const string ANIMALS_PRINT_REG = "21";

        public const string ANIMALS_EXPORT = "22";

        public const string ANIMALS_DELETE_ITEM = "23";

        public const string ANIMALS_WALK = "24";

        public const string ANIMALS_WEIGHTING = "25";

        public const string ANIMALS_DELETE_MANY = "26";

        ////////////////////
        // NOTIFICATIONS //
        ////////////////////
        public const string NOTIFICATIONS = "1";

        /// <summary>
        /// All notification constants hold the same value, so they act as a single identifier.
        /// </summary>
        public const string NOTIFICATIONS_ADD = "1";

        public const string NOTIFICATIONS_DELETE = "1";

        public const string NOTIFICATIONS_PRINT = "1";

        public const string NOTIFICATIONS_PRINT_REG = "1";

        public const string NOTIFICATIONS_CHANGE_DATA = "1";

        ///////////
        // STORE //
        ///////////
        public const string STORE = "200";

        /// <summary>
        /// Every STORE constant holds "200", so the store operations act as one identifier.
        /// </summary>
        public const string STORE_INSERT = "200";

        public const string STORE_REMOVE = "200";

        public const string STORE_PRINT = "200";

        public const string STORE_EXPORT = "200";

        public const string STORE_HISTORY = "200";

        public const string STORE_HISTORY_PREVIEW = "200";

        public const string STORE_HISTORY_DELETE = "200";

        public const string STORE_HISTORY_PRINT = "200";

        public const string STORE_HISTORY_EXPORT = "200";

        public const string STORE_INVENTORY = "200";

        public const string STORE_INVENTORY_PRINT = "200";

        public const string STORE_INVENTORY_EXPORT = "200";

        ////////////////////
        // DAILY STATEMENT /
        ////////////////////
        public const string CASH_DAILY = "280";

        public const string CASH_DAILY_PRINT = "286";

        public const string CASH_DAILY_EXPORT = "288";

        ////////////////////
        // CASH OPERATION //
        ////////////////////
        public const string CASH = "300";

        public const string CASH_OPERATION_ADD = "310";

        public const string CASH_OPERATION_REMOVE = "311";

        public const string CASH_OPERATION_DELETE = "320";

        public const string CASH_OPERATION_BALANCE = "321";

        public const string CASH_OPERATION_PRINT = "322";

        public const string CASH_OPERATION_EXPORT = "323";

        /////////////////
        // CASH RETAIL //
        /////////////////
        public const string CASH_SALE = "329";

        public const string CASH_SALE_ADD = "331";

        public const string CASH_SALE_DELETE = "330";

        public const string CASH_SALE_DELETE_LAST = "332";

        public const string CASH_SALE_CORRECT = "340";

        public const string CASH_SALE_PRINT_DOC = "342";

        public const string CASH_SALE_PRINT = "344";

        public const string CASH_SALE_EXPORT = "346";

        ///////////////////////////
        // ACCOUNTING & DOCUMENTS //
        ///////////////////////////
        public const string CASH_ACCOUNTING = "350";

        public const string CASH_ACCOUNTING_PRINT = "351";

        public const string CASH_ACCOUNTING_EXPORT = "352";

        ////////////////
        // STATISTICS //
        ////////////////
        public const string STATISTICS = "600";

        public const string STATISTICS_PRINT = "605";

        public const string STATISTICS_EXPORT = "607";

        public const string STATISTICS_EVENTS_LOG = "606";

        public const string OTHERS = "609";

        public const string OTHERS_DEFINE_DICT = "611";

        public const string OTHERS_DATE_MODIFY = "610";

        public const string OTHERS_TEMPLATES = "614";

        public const string OTHERS_TECHNICAL_SETTINGS = "618";

        public const string OTHERS_FISCAL_PRINTER = "623";

        public const string OTHERS_BARCODE_READER = "624";

        public const string OTHERS_DATABASE = "627";

        public const string OTHERS_REINSTALL = "630";

        public const string OTHERS_CHANGE_POINTS = "640";

        #endregion

        /// <summary>
        /// Passes the full tree from All to the base class's JoinPermissions overload.
        /// </summary>
        public static string JoinPermissions()
        {
            return JoinPermissions(All);
        }

        /// <summary>
        /// Every read creates a new list and new Permission objects, so callers can change the
        /// result without affecting other reads. Each top-level entry takes an id, a Polish label
        /// and its child permissions.
        /// </summary>
        public static IList<Permission> All
        {
            get
            {
                // Customers, schedule and the configuration groups use literal ids rather than
                // constants, so renumbering them means editing these entries directly.
                return new List<Permission>
                   {
                       #region ANIMALS

                       new Permission(Permissions.ANIMALS, "Rejetr zwierząt", new List<Permission>{

                           new Permission(Permissions.ANIMALS_INPUT, "Przyjmij zwierzę"),
                           new Permission(Permissions.ANIMALS_VACCINATION, "Rejestruj szczepienie"),
                           new Permission(Permissions.ANIMALS_CURE, "Wykonaj zabieg medyczny"),
                           new Permission(Permissions.ANIMALS_ANNOTATIONS, "Wprowadź dodatkowe uwagi"),
                           new Permission(Permissions.ANIMALS_CHANGE_DATA, "Zmień dane zwierzęcia"),
                           new Permission(Permissions.ANIMALS_CHANGE_BOX, "Zmień boks"),
                           new Permission(Permissions.ANIMALS_WEIGHTING, "Zważ zwierzę"),
                           new Permission(Permissions.ANIMALS_WALK, "Spacer wybieg"),
                           new Permission(Permissions.ANIMALS_OUTPUT, "Wydaj zwierzę"),
                           new Permission(Permissions.ANIMALS_INSPECTION, "Kontrola poadopcyjna"),
                           new Permission(Permissions.ANIMALS_DELETE, "Usuń dane zwierzęcia"),
                           new Permission(Permissions.ANIMALS_DELETE_MANY, "Usuń zbiorczo dane zwierząt"),
                           new Permission(Permissions.ANIMALS_DELETE_ITEM, "Usuń wybraną opererację"),
                           new Permission(Permissions.ANIMALS_DELETE_LAST, "Usuń ost. opererację"),
                           new Permission(Permissions.ANIMALS_PRINT, "Drukuj kartę zwierzęcia"),
                           new Permission(Permissions.ANIMALS_PRINT_REG, "Drukuj rejestr zwierząt"),
                           new Permission(Permissions.ANIMALS_EXPORT, "Eksportuj rejestr zwierząt"),

                       }),

                       #endregion

                       #region CUSTOMERS

                       new Permission("100", "Klienci - Rejestr klientów", new List<Permission>{
                           new Permission("101", "Dostęp do danych osobowych klienta (bez autoryzacji)"),
                           new Permission("110", "Edytuj dane klienta"),
                           new Permission("120", "Usuń dane kliena"),
                           new Permission("121", "Usuń zbiorczo dane klientów"),
                           new Permission("125", "Zmień status klienta"),
                           new Permission("130", "Drukuj rejestr klientów"),
                           new Permission("140", "Eksportuj dane klientów"),
                           new Permission("144", "Importuj dane klientów")
                       }),

                       #endregion

                       #region SCHEDULE
                       new Permission("400", "Terminarz", new List<Permission>{
                           new Permission("410", "Definiowanie zadań"),
                           new Permission("420", "Usuwanie zadań"),
                           new Permission("430", "Wydruk listy"),
                           new Permission("440", "Eksport danych")
                       }),

                       #endregion

                       #region STATISTICS

                       new Permission(Permissions.STATISTICS, "Statystyki", new List<Permission>{
                           new Permission(Permissions.STATISTICS_PRINT, "Wydruk listy"),
                           new Permission(Permissions.STATISTICS_EXPORT, "Eksport danych")
                       }),

                       #endregion

                       #region SETTINGS

                       new Permission("500", "Konfiguracja - Dane firmy", new List<Permission>{
                           new Permission("510", "Edycja danych firmy"),
                           new Permission("520", "Definiowanie użytkowników"),
                           new Permission("515", "Definiowanie oddziałów")
                       }),

                       new Permission("529", "Konfiguracja - Schematy operacji", new List<Permission>{
                           new Permission("530", "Definiowanie schematów operacji")
                       }),

                       new Permission("539", "Konfiguracja - Inne ustawienia", new List<Permission>{
                           new Permission("540", "Modyfikacja innych ustawień")
                       }),

                       new Permission(Permissions.OTHERS, "Inne", new List<Permission>{
                           new Permission(Permissions.OTHERS_DATE_MODIFY, "Modyfikacja daty i numeru dokumentów"),
                           new Permission(Permissions.OTHERS_DEFINE_DICT, "Definiowanie danych słownikowych"),
                           new Permission(Permissions.OTHERS_TEMPLATES, "Edytor szablonów"),
                           new Permission(Permissions.OTHERS_TECHNICAL_SETTINGS, "Ustawienia techniczne"),
                           new Permission(Permissions.OTHERS_DATABASE, "Zarządzanie bazą danych"),
                           new Permission(Permissions.OTHERS_REINSTALL, "Instalacja nowych wersji"),
                           new Permission(Permissions.OTHERS_CHANGE_POINTS, "Przełączanie schronisk")
                       }),

                       #endregion
                   };
            }
        }
    }

    /// <summary>
    /// Scheme for medical treatments with Type 5. CureType is an extra classifier that nothing here
    /// interprets.
    /// </summary>
    [Serializable]
    public class CureScheme : Scheme
    {
        public CureScheme()
        {
            Type = 5;
            TypeDesc = "Leczenie/zabiegi";
        }

        public int CureType { get; set; }

        public override bool CanDuplicate
        {
            get { return true; }
        }

        public override int DefaultSortBy
        {
            get { return 5000; }
        }
    }

    /// <summary>
    /// Scheme for admissions with Type 1, numbered as a sequence. It carries the input type and
    /// quarantine settings.
    /// </summary>
    [Serializable]
    public class InputScheme : Scheme
    {
        public InputScheme()
        {
            Type = 1;
            TypeDesc = "Przyjęcia";
            NumberType = NumberingType.Sequence;
        }

        public int IdInputType { get; set; }

        private InputType _inputType;

        /// <summary>
        /// Setting a non-null InputType copies its Id into IdInputType. Setting null keeps the
        /// previous id, and setting IdInputType directly does not update this object.
        /// </summary>
        public InputType InputType
        {
            get { return _inputType; }
            set { 
                _inputType = value;
                if (value != null) IdInputType = value.Id;
            }
        }

        /// <summary>
        /// Quarantine and its margin are optional numbers; the code here does not state their unit.
        /// </summary>
        public int? Quarantine { get; set; }

        public int? QuarantineMargin { get; set; }

        public override bool CanDuplicate
        {
            get { return true; }
        }

        public override int DefaultSortBy
        {
            get { return 1000; }
        }
    }

    /// <summary>
    /// Scheme for releases with Type 2, numbered as a sequence. InspectionRequired marks releases
    /// that need a post-adoption inspection.
    /// </summary>
    [Serializable]
    public class OutputScheme : Scheme
    {
        public OutputScheme()
        {
            Type = 2;
            TypeDesc = "Wydania";
            NumberType = NumberingType.Sequence;
        }

        public int IdOutputType { get; set; }

        private OutputType _outputType;

        /// <summary>
        /// Same syncing rule as InputScheme.InputType: only non-null values update IdOutputType.
        /// </summary>
        public OutputType OutputType
        {
            get{ return _outputType; }
            set
            {
                _outputType = value;
                if (value != null) IdOutputType = value.Id;
            }
        }

        public bool InspectionRequired { get; set; }

        public override bool CanDuplicate
        {
            get { return true; }
        }

        public override int DefaultSortBy
        {
            get { return 2000; }
        }
    }

    /// <summary>
    /// Scheme for walks with Type 9. It does not override DefaultSortBy, so it uses the value from
    /// the base class.
    /// </summary>
    [Serializable]
    public class WalkScheme : Scheme
    {
        public WalkScheme()
        {
            Type = 9;
            TypeDesc = "Spacery";
        }

        public int Kind { get; set; }

        /// <summary>
        /// Walk schemes are not duplicable.
        /// </summary>
        public override bool CanDuplicate
        {
            get { return false; }
        }
    }
}
