/*
 * Loads one animal's record through the events service, exposes its fields and the shared
 * dictionaries for binding, and writes the edited record back on save. The constructor fetches the
 * animal and splits its castration value into a date and an "unknown" flag. It also builds the
 * preferences check list from the animal's stored id string and selects the kind that matches
 * IdKind. Each Define command opens a dictionary editor whose load, can-delete and update
 * delegates call the configuration service; when the editor returns true, the matching Global
 * cache is reset and the bound list is re-raised. OnValidate requires a name and a kind, and
 * OnSaving copies the edited values into Animal and calls UpdateAnimal.
 */
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Services.Model;
using Ellenia.Shelter.Gui.View.Animals;
using Ellenia.Shelter.Services.Model;
using Ellenia.Shelter.Services.Model.Animals;
using Ellenia.Shelter.Services.Model.Config;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Ellenia.Shelter.Gui.Model.Config;

namespace Ellenia.Shelter.Gui.Model.Animals
{
    public class AnimalDataViewModel : DialogModel<Animal>
    {
        #region Constructors
        /// <summary>
        /// Order matters here: the commands must exist before SelectedKind is assigned at the end,
        /// because its setter calls DefineRacesCommand.RaiseCanExecuteCommand and would throw on a
        /// null command. Animal must be loaded before the castration and preference values are read
        /// from it.
        /// </summary>
        public AnimalDataViewModel(int idAnimal) : base(new AnimalDataView())
        {
            _eventsService = ServiceLocator.GetService<IEventsService>();

            _configService = ServiceLocator.GetService<IConfigurationService>();

            // One shared predicate for every Define command; it queries Thread.CurrentPrincipal
            // each time CanExecute is evaluated, so a role change is seen on the next query rather
            // than fixed at construction.
            Func<bool> canDefineDict = () => Thread.CurrentPrincipal.IsInRole("611");

            DefineKindsCommand = new DelegateCommand(OnDefineKinds, canDefineDict);

            // Races belong to a kind, so this command also needs a selected kind; the SelectedKind
            // setter re-raises its CanExecute.
            DefineRacesCommand = new DelegateCommand(OnDefineRaces, () => SelectedKind != null && canDefineDict());

            DefineColoursCommand = new DelegateCommand(OnDefineColours, canDefineDict);

            DefineParametersCommand = new DelegateCommand(OnDefineParameters, canDefineDict);

            DefineSizesCommand = new DelegateCommand(OnDefineSizes, canDefineDict);

            DefineBoxesCommand = new DelegateCommand(OnDefineBoxes, canDefineDict);

            DefinePreferencesCommand = new DelegateCommand(OnDefinePreferences, canDefineDict);

            DefineConditionsCommand = new DelegateCommand(OnDefineConditions, canDefineDict);

            Animal = _eventsService.GetAnimalData(idAnimal);

            var castration = Animal.Castration;

            // A stored value equal to the sentinel date means "castrated, date unknown". For
            // example, the sentinel gives flag true and date null, while a stored null gives flag
            // false and date null, so the two cases stay distinct.
            CastrationDateUnknown = castration != null && castration == new DateTime(1900, 1, 1);

            CastrationDate = CastrationDateUnknown ? null : Animal.Castration;

            // Each tuple is (Id, Description, Description); the second argument is the animal's
            // stored preferences string, the same ";"-joined id format that OnSaving writes back.
            Preferences = new MultiCheckViewModel(Global.Preferences.Select(x => new Tuple<int, string, string>(x.Id, x.Description, x.Description)).ToList(), Animal.Preferences);

            // Assigned through the property so Races and the races command are refreshed; it stays
            // null if the animal's IdKind is not in Global.Kinds.
            SelectedKind = Global.Kinds.FirstOrDefault(x => x.Id == Animal.IdKind);
        }

        #endregion

        #region Private fields
        private IEventsService _eventsService;

        private IConfigurationService _configService;

        private Kind _selectedKind;

        private bool _castrationDateUnknown;

        private DateTime? _castrationDate;
        #endregion

        #region Public methods
        /// <summary>
        /// Registers the two required-field rules, then lets the base class decide the result for
        /// the page.
        /// </summary>
        protected override bool OnValidate(int page)
        {
            Validate(() => Name, x => String.IsNullOrEmpty(x), "Wprowadź nazwę zwierzęcia");
            Validate(() => SelectedKind, x => x == null, "Wybierz gatunek zwierzęcia");

            return base.OnValidate(page);
        }
        /// <summary>
        /// Relies on SelectedKind being non-null, which the kind rule in OnValidate demands; Name
        /// and DateOfBirth already live on Animal and are reassigned here only for completeness.
        /// </summary>
        protected override bool OnSaving()
        {
            Animal.IdKind = SelectedKind.Id;

            Animal.Name = Name;

            Animal.DateOfBirth = DateOfBirth;

            // An empty selection is stored as null, not as an empty string; for example, ticked
            // ids 2 and 5 become "2;5".
            Animal.Preferences = Preferences.SelectedItems.Any() ? String.Join(";", Preferences.SelectedItems.Select(x => x.Id)) : null;

            // The unknown flag wins: when it is set, the sentinel is stored even if a
            // CastrationDate was also entered.
            Animal.Castration = CastrationDateUnknown ? new DateTime(1900, 1, 1) : CastrationDate;

            // The current identity name is passed as the user making the change.
            _eventsService.UpdateAnimal(Animal, PrincipalHelper.Identity.Name);

            return base.OnSaving();
        }
        #endregion

        #region Public properties
        public Animal Animal { get; set; }
        /// <summary>
        /// Name and DateOfBirth write straight through to Animal, so edits change the loaded object
        /// at once rather than only in OnSaving.
        /// </summary>
        public string Name
        {
            get { return Animal.Name; }
            set
            {
                Animal.Name = value;

                OnPropertyChanged(() => Name);
            }
        }
        public DateTime? DateOfBirth
        {
            get { return Animal.DateOfBirth; }
            set
            {
                Animal.DateOfBirth = value;

                OnPropertyChanged(() => DateOfBirth);
            }
        }
        /// <summary>
        /// The race list and the races command depend on this value, so each change re-raises
        /// Races and the command's CanExecute.
        /// </summary>
        public Kind SelectedKind
        {
            get { return _selectedKind; }
            set
            {
                SetProperty(ref _selectedKind, value, () => SelectedKind);

                OnPropertyChanged(() => Races);

                DefineRacesCommand.RaiseCanExecuteCommand();

                OnPropertyChanged(() => DefineRacesCommand);
            }
        }
        /// <summary>
        /// The flag and CastrationDate are independent properties with no coupling between setters;
        /// they are combined only in OnSaving.
        /// </summary>
        public bool CastrationDateUnknown
        {
            get { return _castrationDateUnknown; }
            set
            {
                SetProperty(ref _castrationDateUnknown, value, () => CastrationDateUnknown);
            }
        }
        public DateTime? CastrationDate
        {
            get { return _castrationDate; }
            set
            {
                SetProperty(ref _castrationDate, value, () => CastrationDate);
            }
        }
        /// <summary>
        /// Settable because OnDefinePreferences replaces the whole check list after the preference
        /// dictionary changes.
        /// </summary>
        public MultiCheckViewModel Preferences { get; set; }
        public IList<Kind> Kinds => Global.Kinds;
        /// <summary>
        /// Null when no kind is selected, so a bound race list shows nothing until a kind is
        /// chosen.
        /// </summary>
        public IList<Race> Races => SelectedKind?.Races;
        public IList<Size> Sizes => Global.Sizes;
        public IList<Colour> Colours => Global.Colours;
        public IList<Box> Boxes => Global.Boxes;
        public IList<Shelter.Services.Model.Config.Parameter> Parameters => Global.Parameters;
        public IList<Condition> Conditions => Global.Conditions;
        #endregion

        #region Commands

        #region DefineColoursCommand
        public DelegateCommand DefineColoursCommand { get; set; }

        void OnDefineColours()
        {
            // The editor loads colours for the current company, asks the service before deleting
            // each item, and saves the full list under the current user name; a false result from
            // Show leaves the cache untouched.
            var vm = new DictionaryUpdateViewModel<Colour>("Definiuj słownik umaszczenia zwierząt", "Pozycje słownika umaszczenia", () => _configService.GetColours(Global.CompanyId), item => _configService.CanDeleteColour(Global.CompanyId, item.Id), items => _configService.UpdateColours(Global.CompanyId, PrincipalHelper.Identity.Name, items));

            if (vm.Show())
            {
                Global.ResetColours();

                OnPropertyChanged(() => Colours);
            }
        }
        #endregion

        #region DefineParametersCommand
        public DelegateCommand DefineParametersCommand { get; set; }

        void OnDefineParameters()
        {
            // Same pattern as colours, applied to the parameter dictionary and
            // Global.ResetParameters.
            var vm = new DictionaryUpdateViewModel<Shelter.Services.Model.Config.Parameter>("Definiuj słownik innych parametrów", "Pozycje słownika innych parametrów", () => _configService.GetParameters(Global.CompanyId), item => _configService.CanDeleteParameter(Global.CompanyId, item.Id), items => _configService.UpdateParameters(Global.CompanyId, PrincipalHelper.Identity.Name, items));

            if (vm.Show())
            {
                Global.ResetParameters();

                OnPropertyChanged(() => Parameters);
            }
        }
        #endregion

        #region DefineSizesCommand
        public DelegateCommand DefineSizesCommand { get; set; }

        void OnDefineSizes()
        {
            // Same pattern as colours, applied to sizes.
            var vm = new DictionaryUpdateViewModel<Size>("Definiuj słownik rozmiarów zwierząt", "Pozycje słownika rozmiarów", () => _configService.GetSizes(Global.CompanyId), item => _configService.CanDeleteSize(Global.CompanyId, item.Id), items => _configService.UpdateSizes(Global.CompanyId, PrincipalHelper.Identity.Name, items));

            if (vm.Show())
            {
                Global.ResetSizes();

                OnPropertyChanged(() => Sizes);
            }
        }
        #endregion

        #region DefineBoxesCommand
        public DelegateCommand DefineBoxesCommand { get; set; }

        void OnDefineBoxes()
        {
            // Boxes use the dedicated BoxUpdateViewModel instead of the generic dictionary editor,
            // but with the same three load, can-delete and update delegates.
            var vm = new BoxUpdateViewModel(() => _configService.GetBoxes(Global.CompanyId), item => _configService.CanDeleteBox(Global.CompanyId, item.Id), items => _configService.UpdateBoxes(Global.CompanyId, PrincipalHelper.Identity.Name, items));

            if (vm.Show())
            {
                Global.ResetBoxes();

                OnPropertyChanged(() => Boxes);
            }
        }
        #endregion

        #region DefineKindsCommand
        public DelegateCommand DefineKindsCommand { get; set; }

        void OnDefineKinds()
        {
            // After kinds change, only the Kinds list is re-raised; SelectedKind keeps the object
            // it held before the reset.
            var vm = new DictionaryUpdateViewModel<Kind>("Definiuj słownik gatunków", "Pozycje słownika gatunków", () => _configService.GetKinds(Global.CompanyId), item => _configService.CanDeleteKind(Global.CompanyId, item.Id), items => _configService.UpdateKinds(Global.CompanyId, PrincipalHelper.Identity.Name, items));

            if (vm.Show())
            {
                Global.ResetKinds();

                OnPropertyChanged(() => Kinds);
            }
        }
        #endregion

        #region DefineRacesCommand
        public DelegateCommand DefineRacesCommand { get; set; }

        void OnDefineRaces()
        {
            // Unlike the other dictionaries, races are loaded from the selected kind's own list
            // rather than from the service. Saving replaces that list in place, sets each race's
            // Kind back-reference, and persists the whole kind with UpdateKind.
            var vm = new DictionaryUpdateViewModel<Race>("Definiuj słownik ras", $"Gatunek: {SelectedKind.Description} - pozycje słownika ras", () => SelectedKind.Races, item => _configService.CanDeleteRace(Global.CompanyId, item.Id), items => {

                SelectedKind.Races.Clear();

                foreach (var race in items)
                {
                    race.Kind = SelectedKind;

                    SelectedKind.Races.Add(race);
                }

                _configService.UpdateKind(Global.CompanyId, PrincipalHelper.Identity.Name, SelectedKind);

            });

            if(vm.Show())
            {
                // The id is captured so the kind can be found again in the refreshed Kinds list.
                // This makes SelectedKind refer to an item of the list the view binds to; if the
                // id is gone, it becomes null.
                var idKind = SelectedKind.Id;

                Global.ResetKinds();

                OnPropertyChanged(() => Kinds);

                OnPropertyChanged(() => Races);

                // Setting SelectedKind again re-raises Races and the races command for the
                // reselected kind.
                SelectedKind = Kinds.FirstOrDefault(x => x.Id == idKind);
            }
        }
        #endregion

        #region DefinePreferencesCommand
        public DelegateCommand DefinePreferencesCommand { get; set; }

        void OnDefinePreferences()
        {
            var vm = new DictionaryUpdateViewModel<Preference>("Definiuj słownik preferencji adopcji", "Pozycje słownika preferencji adopcji", () => _configService.GetPreferences(Global.CompanyId), item => _configService.CanDeletePreference(Global.CompanyId, item.Id), items => _configService.UpdatePreferences(Global.CompanyId, PrincipalHelper.Identity.Name, items));

            if (vm.Show())
            {
                Global.ResetPreferences();

                // The check list is rebuilt from the new preference dictionary; the ticked items
                // that are still in it stay ticked.
                Preferences = new MultiCheckViewModel(Global.Preferences.Select(x => new Tuple<int, string, string>(x.Id, x.Description, x.Description)).ToList(), String.Join(";", Preferences.SelectedItems.Select(x => x.Id)));

                // The property has a plain auto setter, so the view is told about the new instance
                // explicitly.
                OnPropertyChanged(() => Preferences);
            }
        }
        #endregion

        #region DefineConditionsCommand
        public DelegateCommand DefineConditionsCommand { get; set; }

        void OnDefineConditions()
        {
            // Same pattern as colours, applied to conditions.
            var vm = new DictionaryUpdateViewModel<Condition>("Definiuj słownik kondycji zwierząt", "Pozycje słownika kondycji zwierząt", () => _configService.GetConditions(Global.CompanyId), item => _configService.CanDeleteCondition(Global.CompanyId, item.Id), items => _configService.UpdateConditions(Global.CompanyId, PrincipalHelper.Identity.Name, items));

            if (vm.Show())
            {
                Global.ResetConditions();

                OnPropertyChanged(() => Conditions);
            }
        }
        #endregion

        #endregion

        #region ContextMenuItems
        /// <summary>
        /// A new list is built on every get, and each item sets DateOfBirth relative to today at
        /// click time; "Nieznana" clears it to null, and the two entries without an action only
        /// group submenus.
        /// </summary>
        public IList<ContextMenuButonItem> SetDateOfBirthCommands
        {
            get
            {
                // Subtracts whole months from today; for example, the "1,5 roku" entry calls
                // setDate(18), giving today minus 18 months. AddMonths clamps the day to the
                // target month's length, so a 31st can become a 30th.
                Action<int> setDate = x => { DateOfBirth = DateTime.Today.AddMonths(-x); };

                return new List<ContextMenuButonItem>()
                {
                    new ContextMenuButonItem("Nieznana", () => { DateOfBirth = null; }),
                    new ContextMenuButonItem("Poniżej roku... ",null,false, new List<ContextMenuButonItem>()
                    {
                        new ContextMenuButonItem("1 miesiąc", () => { setDate(1); }),
                        new ContextMenuButonItem("2 miesiące", () => { setDate(2); }),
                        new ContextMenuButonItem("3 miesiące", () => { setDate(3); }),
                        new ContextMenuButonItem("4 miesiące", () => { setDate(4); }),
                        new ContextMenuButonItem("5 miesiący", () => { setDate(5); }),
                        new ContextMenuButonItem("6 miesiący", () => { setDate(6); }),
                        new ContextMenuButonItem("7 miesiący", () => { setDate(7); }),
                        new ContextMenuButonItem("8 miesiący", () => { setDate(8); }),
                        new ContextMenuButonItem("9 miesiący", () => { setDate(9); }),
                        new ContextMenuButonItem("10 miesiący", () => { setDate(10); }),
                        new ContextMenuButonItem("11 miesiący", () => { setDate(11); })
                    }),
                    new ContextMenuButonItem("1 rok", () => { setDate(12); }),
                    new ContextMenuButonItem("1,5 roku", () => { setDate(18); }),
                    new ContextMenuButonItem("2 lata", () => { setDate(24); }),
                    new ContextMenuButonItem("2,5 roku", () => { setDate(30); }),
                    new ContextMenuButonItem("3 lata", () => { setDate(36); }),
                    new ContextMenuButonItem("4 lata", () => { setDate(48); }),
                    new ContextMenuButonItem("5 lat", () => { setDate(60); }),
                    new ContextMenuButonItem("6 lat", () => { setDate(72); }),
                    new ContextMenuButonItem("7 lat", () => { setDate(84); }),
                    new ContextMenuButonItem("8 lat", () => { setDate(96); }),
                    new ContextMenuButonItem("9 lat", () => { setDate(108); }),
                    new ContextMenuButonItem("10 lat", () => { setDate(120); }),
                    new ContextMenuButonItem("Powyżej... ", null, false, new List<ContextMenuButonItem>()
                    {
                        new ContextMenuButonItem("11 lat", () => { setDate(132); }),
                        new ContextMenuButonItem("12 lat", () => { setDate(144); }),
                        new ContextMenuButonItem("13 lat", () => { setDate(156); }),
                        new ContextMenuButonItem("14 lat", () => { setDate(168); }),
                        new ContextMenuButonItem("15 lat", () => { setDate(180); }),
                        new ContextMenuButonItem("16 lat", () => { setDate(192); }),
                        new ContextMenuButonItem("17 lat", () => { setDate(204); }),
                        new ContextMenuButonItem("18 lat", () => { setDate(216); }),
                        new ContextMenuButonItem("19 lat", () => { setDate(228); }),
                        new ContextMenuButonItem("20 lat", () => { setDate(240); })
                    })
                };
            }
        }
        #endregion
    }
}
