/*
 * Caches per-company lookup data for the shelter GUI in static fields and also serves fixed
 * code-to-label dictionaries. Each cached property uses the same steps: if its field is null, it
 * asks ServiceLocator for the configuration service (or the store service, for stores), loads the
 * data for the current CompanyId, stores it and returns it. The matching Reset method only sets
 * the field back to null, so the next read loads again. Every caller shares the same static
 * fields, so a list stays tied to the CompanyId that was current when it was loaded until ResetAll
 * or its own Reset runs. CategoriesTree is built from Stores, so ResetStores clears both.
 */
using System;
using System.Collections.Generic;

using Ellenia.Core.Services.Model;
using Ellenia.Core.Services.Model.Config;

using Ellenia.Shelter.Gui.Model;
using Ellenia.Shelter.Gui.Model.Common;
using Ellenia.Shelter.Services.Model.Stores;
using Ellenia.Shelter.Services.Model;
using Ellenia.Shelter.Services.Model.Config;

using Ellenia.Core.Gui.Model.Base;

using System.Linq;

namespace Ellenia.Shelter.Gui.Model
{
    /// <summary>
    /// Per-company lookup cache. Each list is loaded on first read and kept until its Reset is
    /// called; it has no locking.
    /// </summary>
    public class Global
    {
        /// <summary>
        /// A null field means "not loaded yet". Each getter fills it on first read, and only the
        /// Reset methods set it back to null.
        /// </summary>
        private static Settings _settings;
        private static IList<Box> _boxes;
        private static IList<Parameter> _parameters;
        private static IList<Colour> _colours;
        private static IList<Condition> _conditions;
        private static IList<Kind> _kinds;
        private static IList<Preference> _preferences;
        private static IList<Region> _regions;
        private static IList<Size> _sizes;
        private static IList<Vaccine> _vaccines;
        private static IList<Commune> _communes;
        private static IList<InputType> _inputTypes;
        private static IList<OutputType> _outputTypes;
        private static IList<CleaningProduct> _cleaningProducts;
        private static IList<Store> _stores;
        /// <summary>
        /// Built from _stores, not fetched from a service. It must be cleared whenever _stores is
        /// cleared, or it keeps the old stores' trees.
        /// </summary>
        private static IDictionary<int, IList<CategoryViewModel>> _categoriesTree;

        //***************************************************************
        public static Company Company
        {
            // Not cached. Every read returns whatever PrincipalHelper.Identity.Company holds at
            // that moment, so CompanyId can change between two reads while the cached lists below
            // stay as they were.
            get
            {
                return PrincipalHelper.Identity.Company;
            }
        }

        //***************************************************************
        public static int CompanyId
        {
            // With no company it yields 0, and lookups are then loaded for id 0.
            get { return Company?.Id ?? 0; }
        }

        //***************************************************************
        public static bool HasManyShelters
        {
            // Because && stops early, a license id of 0 or less returns false without reading
            // Company. For example, license id 5 with TotalCount 3 gives true, and license id 5
            // with TotalCount 1 gives false.
            get
            {
                // Multi-shelter mode needs both a license id above 0 and more than one company.
                return License.Current.Id > 0 && Company.TotalCount > 1;
            }
        }

        //***************************************************************
        public static Settings Settings
        {
            get
            {
                if (_settings == null) {
                    // A lookup that returned null is fetched again on every read, as the cache is
                    // only kept when it is non-null.
                    _settings = ServiceLocator.GetService<IConfigurationService>().GetSettings(CompanyId);
                }
                return _settings;
            }
        }

        //***************************************************************
        public static void ResetSettings()
        {
            // The next read of Settings calls GetSettings again, using the CompanyId that is
            // current at that time.
            _settings = null;
        }


        //***************************************************************
        public static IList<Box> Boxes
        {
            get
            {
                // The property always returns the same cached list instance. Any item a caller
                // adds or removes stays in the cache until ResetBoxes, which is unlike the
                // dictionary properties that build a new object on each read.
                if (_boxes == null) {
                    _boxes = ServiceLocator.GetService<IConfigurationService>().GetBoxes(CompanyId);
                }
                return _boxes;
            }
        }

        //***************************************************************
        public static void ResetBoxes()
        {
            // Only clears the reference. No reload happens until Boxes is read again.
            _boxes = null;
        }


        //***************************************************************
        public static IList<Parameter> Parameters
        {
            get
            {
                if (_parameters == null) {
                    // CompanyId is read here, at load time. If the company changes later, the list
                    // still holds this company's parameters until it is reset.
                    _parameters = ServiceLocator.GetService<IConfigurationService>().GetParameters(CompanyId);
                }
                return _parameters;
            }
        }

        //***************************************************************
        public static void ResetParameters()
        {
            _parameters = null;
        }

        //***************************************************************
        public static IDictionary<int, string> YesNo
        {
            get
            {
                // A new dictionary is built on every read, so changes made by callers are lost.
                return new Dictionary<int, string> {
                    { 1, "tak" },
                    { 2, "nie" }
                };
            }
        }


        //***************************************************************
        public static IList<Colour> Colours
        {
            get
            {
                if (_colours == null) {
                    // The service is looked up through ServiceLocator on each load, not held in a
                    // field, so only the first read after a reset costs a service call.
                    _colours = ServiceLocator.GetService<IConfigurationService>().GetColours(CompanyId);
                }
                return _colours;
            }
        }

        //***************************************************************
        public static void ResetColours()
        {
            _colours = null;
        }

        //***************************************************************
        public static IList<Condition> Conditions
        {
            get
            {
                if (_conditions == null) {
                    // Same lazy pattern as the other lists. The load runs only when the field is
                    // null.
                    _conditions = ServiceLocator.GetService<IConfigurationService>().GetConditions(CompanyId);
                }
                return _conditions;
            }
        }

        //***************************************************************
        public static void ResetConditions()
        {
            _conditions = null;
        }


        //***************************************************************
        public static IList<Kind> Kinds
        {
            get
            {
                if (_kinds == null) {
                    // Loaded for the CompanyId current at first read and then reused until
                    // ResetKinds or ResetAll.
                    _kinds = ServiceLocator.GetService<IConfigurationService>().GetKinds(CompanyId);
                }
                return _kinds;
            }
        }

        //***************************************************************
        public static void ResetKinds()
        {
            _kinds = null;
        }


        //***************************************************************
        public static IList<Preference> Preferences
        {
            get
            {
                if (_preferences == null) {
                    // Fetched once per company selection and kept until ResetPreferences or
                    // ResetAll.
                    _preferences = ServiceLocator.GetService<IConfigurationService>().GetPreferences(CompanyId);
                }
                return _preferences;
            }
        }

        //***************************************************************
        public static void ResetPreferences()
        {
            _preferences = null;
        }


        //***************************************************************
        public static IList<Region> Regions
        {
            get
            {
                if (_regions == null) {
                    // Reset only through ResetRegions or ResetAll. Nothing in this class reloads
                    // it on its own.
                    _regions = ServiceLocator.GetService<IConfigurationService>().GetRegions(CompanyId);
                }
                return _regions;
            }
        }

        //***************************************************************
        public static void ResetRegions()
        {
            _regions = null;
        }


        //***************************************************************
        public static IList<Size> Sizes
        {
            get
            {
                if (_sizes == null) {
                    // Same lazy pattern. Callers always get the cached reference after the first
                    // load.
                    _sizes = ServiceLocator.GetService<IConfigurationService>().GetSizes(CompanyId);
                }
                return _sizes;
            }
        }

        //***************************************************************
        public static void ResetSizes()
        {
            _sizes = null;
        }


        //***************************************************************
        public static IList<Vaccine> Vaccines
        {
            get
            {
                if (_vaccines == null) {
                    // Loaded on demand with the current CompanyId and kept until ResetVaccines or
                    // ResetAll.
                    _vaccines = ServiceLocator.GetService<IConfigurationService>().GetVaccines(CompanyId);
                }
                return _vaccines;
            }
        }

        //***************************************************************
        public static void ResetVaccines()
        {
            _vaccines = null;
        }


        //***************************************************************
        public static IDictionary<int, string> Sexes
        {
            get
            {
                // Not cached. Each read returns a new dictionary with keys 1 and 2, so edits made
                // by a caller do not carry over.
                return new Dictionary<int, string> {
                    { 1, "samiec" },
                    { 2, "samica" }
                };
            }
        }

        //***************************************************************
        public static IList<Commune> Communes
        {
            get
            {
                if (_communes == null) {
                    // Loaded with CompanyId and kept until ResetCommunes or ResetAll.
                    _communes = ServiceLocator.GetService<IConfigurationService>().GetCommunes(CompanyId);
                }
                return _communes;
            }
        }

        //***************************************************************
        public static void ResetCommunes()
        {
            _communes = null;
        }


        //***************************************************************
        public static IDictionary<int, string> Ages
        {
            // Under the upper-bound reading, the first key not below an age in months gives its
            // band. For example, 30 months falls under key 48, 6 months under key 6, and 250
            // months under key 10000.
            get
            {
                // Keys are upper bounds in months. For example, 24 covers ages above 12 up to 24
                // months. 10000 stands for any age above 20 years.
                return new Dictionary<int, string> {
                    { 6, "do 6 miesięcy" },
                    { 12, "od 6 do 12 miesięcy" },
                    { 24, "od 1 roku do 2 lat" },
                    { 48, "od 2 do 4 lat" },
                    { 72, "od 4 do 6 lat" },
                    { 96, "od 6 do 8 lat" },
                    { 120, "od 8 do 10 lat" },
                    { 144, "od 10 do 12 lat" },
                    { 168, "od 12 do 14 lat" },
                    { 192, "od 14 do 16 lat" },
                    { 216, "od 16 do 18 lat" },
                    { 240, "od 18 do 20 lat" },
                    { 10000, "powyżej 20 lat" }
                };
            }
        }

        //***************************************************************
        public static IList<InputType> InputTypes
        {
            get
            {
                if (_inputTypes == null) {
                    // Same lazy pattern as the other per-company lists. InputTypes and OutputTypes
                    // are cached separately and reset separately.
                    _inputTypes = ServiceLocator.GetService<IConfigurationService>().GetInputTypes(CompanyId);
                }
                return _inputTypes;
            }
        }

        //***************************************************************
        public static void ResetInputTypes()
        {
            _inputTypes = null;
        }


        //***************************************************************
        public static IList<OutputType> OutputTypes
        {
            get
            {
                if (_outputTypes == null) {
                    // Loaded independently of InputTypes, so resetting one does not reload the
                    // other.
                    _outputTypes = ServiceLocator.GetService<IConfigurationService>().GetOutputTypes(CompanyId);
                }
                return _outputTypes;
            }
        }

        //***************************************************************
        public static void ResetOutputTypes()
        {
            _outputTypes = null;
        }

        #region Users

        /// <summary>
        /// Staff user list after the point filter and sorting in GetUsers. It is null until Users
        /// is first read.
        /// </summary>
        private static IList<User> _users;
        //***************************************************************
        public static IList<User> Users
        {
            get
            {
                // The filtered and sorted result is cached, so the point filter uses the CompanyId
                // current at first read.
                if (_users == null) {
                    // Type 0 loads staff users and type 1 loads volunteers.
                    _users = GetUsers(0);
                }
                return _users;
            }
        }

        //***************************************************************
        public static void ResetUsers()
        {
            _users = null;
        }


        //***************************************************************
        private static IList<User> _volunteers;
        //***************************************************************
        public static IList<User> Volunteers
        {
            get
            {
                if (_volunteers == null) {
                    // Volunteers go through the same point filter and Symbol ordering as staff
                    // users, and are cached in their own field.
                    _volunteers = GetUsers(1);
                }
                return _volunteers;
            }
        }

        //***************************************************************
        public static void ResetVolunteers()
        {
            _volunteers = null;
        }

        //***************************************************************
        private static IList<User> GetUsers(int type)
        {
            // Fetches every user of the given type, then keeps only users whose Points is null or
            // empty, or contains the company id with a semicolon on both sides. For example, with
            // CompanyId 7, ";3;7;" is kept, while ";17;" and ";7" are dropped. The result is
            // sorted by Symbol and copied into a new list.
            return ServiceLocator
                .GetService<IConfigurationService>()
                .GetUsers(type)
                .Where(x => string.IsNullOrEmpty(x.Points) || x.Points.Contains($";{CompanyId};"))
                .OrderBy(x => x.Symbol)
                .ToList();
        }

        //***************************************************************
        public static IList<User> UsersAndVolunteers
        {
            // Reading this loads both Users and Volunteers if either cache is empty. Only the two
            // parts are cached, not the combined list, which is rebuilt on every read.
            get
            {
                // The result is a new list: staff users first, then volunteers, each sorted by
                // Symbol.
                return Users.Concat(Volunteers).ToList();
            }
        }
        #endregion

        //***************************************************************
        public static IDictionary<int, string> InspectionTypes
        {
            get
            {
                // New dictionary on each read, with keys 1 to 3 in ascending order.
                return new Dictionary<int, string> {
                    { 1, "zbędna" },
                    { 2, "w trybie zwykłym" },
                    { 3, "w trybie pilnym" }
                };
            }
        }

        //***************************************************************
        public static IDictionary<int, string> InspectionResults
        {
            get
            {
                // Two-entry dictionary with keys 1 and 2, rebuilt on every read.
                return new Dictionary<int, string> {
                    { 1, "pozytywny" },
                    { 2, "negatywny" }
                };
            }
        }

        //***************************************************************
        public static IDictionary<int, string> NotificationTypes
        {
            get
            {
                // Keys 1 and 2, rebuilt on every read like the other fixed dictionaries.
                return new Dictionary<int, string> {
                    { 1, "zgłoszenie znalezienia" },
                    { 2, "zgłoszenie zagubienia" }
                };
            }
        }

        //***************************************************************
        public static IDictionary<int, string> WalksTypes
        {
            get
            {
                // Keys 1 and 2, returned as a new dictionary each time.
                return new Dictionary<int, string> {
                    { 1, "Spacer" },
                    { 2, "Wybieg" }
                };
            }
        }

        //***************************************************************
        public static IDictionary<int, string> ReportKinds
        {
            get
            {
                // Dictionary order is the insertion order, so 90 is listed before 80 in any list
                // built from it.
                return new Dictionary<int, string> {
                    { 10, "Zwierzęta przyjęte" },
                    { 20, "Zwierzęta w schronisku" },
                    { 30, "Zwierzęta wydane" },
                    { 40, "Szczepienia zwierząt" },
                    { 45, "Brak szczepień zwierząt" },
                    { 50, "Leczenie zwierząt" },
                    { 60, "Sterylizacja zwierząt" },
                    { 70, "Brak sterylizacji zwierząt" },
                    { 90, "Spacery, wybiegi" },
                    { 80, "Kontrola poadopcyjna" },
                };
            }
        }

        //***************************************************************
        public static IDictionary<int, string> EventTypes
        {
            get
            {
                // Keys are not contiguous and are not inserted in numeric order (1, 4, 5, 10, 9,
                // 2, 6). Anything that lists this dictionary follows that insertion order.
                return new Dictionary<int, string> {
                    { 1, "Przyjęcia" },
                    { 4, "Szczepienia" },
                    { 5, "Leczenie" },
                    { 10, "Zmiany boksu" },
                    { 9, "Spacery" },
                    { 2, "Wydania" },
                    { 6, "Kontrole" }
                };
            }
        }

        //***************************************************************
        public static IList<CleaningProduct> CleaningProducts
        {
            get
            {
                if (_cleaningProducts == null) {
                    // Loaded through the configuration service with CompanyId and kept until
                    // ResetCleaningProducts or ResetAll.
                    _cleaningProducts = ServiceLocator.GetService<IConfigurationService>().GetCleaningProducts(CompanyId);
                }
                return _cleaningProducts;
            }
        }

        //***************************************************************
        public static void ResetCleaningProducts()
        {
            _cleaningProducts = null;
        }

        //***************************************************************
        public static IList<Store> Stores
        {
            get
            {
                if (_stores == null) {
                    // Uses IStoreService rather than IConfigurationService. The result also feeds
                    // CategoriesTree.
                    _stores = ServiceLocator.GetService<IStoreService>().GetStores(CompanyId);
                }
                return _stores;
            }
        }

        //***************************************************************
        /// <summary>
        /// The category tree of each store by its id; key 0 (no store chosen) has none.
        /// </summary>
        public static IDictionary<int, IList<CategoryViewModel>> CategoriesTree
        {
            get
            {
                // Reading the tree reads Stores first, so it may trigger the store load as well.
                if (_categoriesTree == null) {
                    // ToDictionary throws ArgumentException if two stores share an Id. Stores with
                    // no categories get an empty list instead of calling CategoryViewModel.Get.
                    _categoriesTree = Stores.ToDictionary(x => x.Id, x => x.Categories.Any() ? CategoryViewModel.Get(x.Categories) : new List<CategoryViewModel>());
                    // The indexer assignment overwrites any existing entry with key 0 instead of
                    // throwing, so after this line key 0 always maps to an empty list.
                    _categoriesTree[0] = new List<CategoryViewModel>();
                }
                return _categoriesTree;
            }
        }

        //***************************************************************
        public static void ResetStores()
        {
            // Both fields are cleared together so the tree is rebuilt from the freshly loaded
            // stores on the next read.
            _stores = null;
            _categoriesTree = null;
        }

        //***************************************************************
        public static void ResetAll()
        {
            // Every cached list is keyed by CompanyId, so all of them must be cleared whenever the
            // company changes.
            ResetSettings();

            // The Reset methods only null fields and load nothing, so their order here does not
            // matter. Each cache reloads on its next read.
            ResetUsers();
            ResetVolunteers();
            ResetBoxes();
            ResetParameters();
            ResetColours();
            ResetConditions();
            ResetKinds();
            ResetPreferences();
            ResetRegions();
            ResetSizes();
            ResetVaccines();
            ResetCommunes();
            ResetInputTypes();
            ResetOutputTypes();
            ResetCleaningProducts();
            ResetStores();
        }
    }
}
