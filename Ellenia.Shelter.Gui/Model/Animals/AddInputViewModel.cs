/*
 * Drives a multi-page wizard that registers a new animal intake, with optional customer data and
 * printed documents. Page 0 holds the animal and intake data, page 1 the customer, and page 2 the
 * other data and the templates to print; page 1 is skipped when the selected schema's input type
 * has no customer. Changing the intake date or the selected schema runs SetSchema, which fetches
 * the next intake number and recomputes the quarantine date; changing the date of birth recomputes
 * the quarantine date only. On save the form values are copied onto Animal, wrapped in an Input,
 * rendered through the checked templates and passed to the events service. The dictionary commands
 * open editors, then reset the matching Global cache and raise a change so bound lists re-read it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Media.Imaging;
using Ellenia.Core.Gui.Extensions;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Gui.Model.Common;
using Ellenia.Core.Gui.Reports;
using Ellenia.Core.Services.Model;
using Ellenia.Core.Services.Model.Config;
using Ellenia.Shelter.Gui.Helpers;
using Ellenia.Shelter.Gui.Model.Common;
using Ellenia.Shelter.Gui.Model.Config;
using Ellenia.Shelter.Gui.Reports;
using License = Ellenia.Core.Services.Model.License;
using Ellenia.Shelter.Gui.View.Animals;
using Ellenia.Shelter.Services.Model;
using Ellenia.Shelter.Services.Model.Animals;
using Ellenia.Shelter.Services.Model.Config;
using Ellenia.Shelter.Services.Model.Events;

namespace Ellenia.Shelter.Gui.Model.Animals
{
    public class AddInputViewModel : WizardDialogModel
    {
        #region Permissions

        /// <summary>
        /// True when the current principal lacks the role below, so the number and date inputs can
        /// be bound read-only from this flag.
        /// </summary>
        public bool DisableNumberAndDate
        {
            get { return !Thread.CurrentPrincipal.IsInRole("610"); }
        }

        /// <summary>
        /// Gates all ten dictionary-definition commands through their can-execute delegates set in
        /// the constructor.
        /// </summary>
        public bool CanDefineDict
        {
            get { return Thread.CurrentPrincipal.IsInRole("611"); }
        }

        #endregion
        #region Properties

        #region Services

        /// <summary>
        /// Both services are resolved once in the constructor from ServiceLocator and used for the
        /// rest of the dialog's life.
        /// </summary>
        private readonly IConfigurationService _configService;
        private readonly IEventsService _eventsService;

        #endregion

        #region Fields

        private DateTime _date;
        private string _numberPrefix;
        private string _number;
        private string _chipNo;
        private Box _selectedBox;
        private DateTime? _quarantine;
        private bool _castrationDateUnknown;
        private DateTime? _castrationDate;
        private string _name;
        private DateTime? _dateOfBirth;
        private Kind _selectedKind;
        private int _selectedSex;

        #endregion
        #region Data

        #region Animal data

        /// <summary>
        /// Setting the date also runs SetSchema, because the next intake number and the quarantine
        /// date are both computed from Date.
        /// </summary>
        public DateTime Date
        {
            get { return _date; }
            set
            {
                SetProperty(ref _date, value, () => Date);
                SetSchema();
            }
        }

        public string NumberPrefix
        {
            get { return _numberPrefix; }
            set { SetProperty(ref _numberPrefix, value, () => NumberPrefix); }
        }

        public string Number
        {
            get { return _number; }
            set { SetProperty(ref _number, value, () => Number); }
        }

        public string ChipNo
        {
            get { return _chipNo; }
            set { SetProperty(ref _chipNo, value, () => ChipNo); }
        }

        public Box SelectedBox
        {
            get { return _selectedBox; }
            set { SetProperty(ref _selectedBox, value, () => SelectedBox); }
        }

        public DateTime? Quarantine
        {
            get { return _quarantine; }
            set { SetProperty(ref _quarantine, value, () => Quarantine); }
        }

        public bool CastrationDateUnknown
        {
            get { return _castrationDateUnknown; }
            set { SetProperty(ref _castrationDateUnknown, value, () => CastrationDateUnknown); }
        }

        public DateTime? CastrationDate
        {
            get { return _castrationDate; }
            set { SetProperty(ref _castrationDate, value, () => CastrationDate); }
        }

        public string Name
        {
            get { return _name; }
            set { SetProperty(ref _name, value, () => Name); }
        }

        /// <summary>
        /// Setting the date of birth re-runs SetQuarantine, since a young enough animal gets no
        /// quarantine date.
        /// </summary>
        public DateTime? DateOfBirth
        {
            get { return _dateOfBirth; }
            set
            {
                SetProperty(ref _dateOfBirth, value, () => DateOfBirth);
                SetQuarantine();
            }
        }

        /// <summary>
        /// Races is read from the selected kind, so a kind change must also tell bindings that
        /// Races changed and re-query the races command.
        /// </summary>
        public Kind SelectedKind
        {
            get { return _selectedKind; }
            set
            {
                SetProperty(ref _selectedKind, value, () => SelectedKind);
                OnPropertyChanged(() => Races);
                OnPropertyChanged(() => DefineRacesCommand);
                DefineRacesCommand.RaiseCanExecuteCommand();
            }
        }

        public int SelectedSex
        {
            get { return _selectedSex; }
            set { SetProperty(ref _selectedSex, value, () => SelectedSex); }
        }

        /// <summary>
        /// Starts as a blank Animal from the constructor and is replaced by SetAnimalData when an
        /// existing animal is loaded; OnSaving writes the form values into whichever instance is
        /// held here.
        /// </summary>
        public Animal Animal { get; set; }
        #endregion

        #region Schema and picture

        #region Schema and picture fields

        private IList<InputScheme> _schemes;
        private InputScheme _selectedSchema;
        private int _pictureNo;
        private BitmapSource _image;
        private int? _idUser1;
        private string _selectedRegion;
        private string _selectedCommune;

        #endregion
        public IList<InputScheme> Schemes
        {
            get { return _schemes; }
            set { SetProperty(ref _schemes, value, () => Schemes); }
        }

        /// <summary>
        /// Selecting a schema re-runs SetSchema, which reloads the number prefix, the next number
        /// and the quarantine date from that schema.
        /// </summary>
        public InputScheme SelectedSchema
        {
            get { return _selectedSchema; }
            set
            {
                SetProperty(ref _selectedSchema, value, () => SelectedSchema);
                SetSchema();
            }
        }

        public CustomerDataViewModel CustomerData { get; set; }
        public OtherDataViewModel OtherData { get; set; }

        /// <summary>
        /// Holders for the first and second picture; they stay null until a picture is loaded,
        /// edited or deleted and are passed as they are to the printout and to SaveEvent.
        /// </summary>
        private AnimalPicture AnimalPicture { get; set; }
        private AnimalPicture AnimalPicture2 { get; set; }

        /// <summary>
        /// Selects which of the two pictures is shown: 0 shows the first, any other value the
        /// second.
        /// </summary>
        public int PictureNo
        {
            get { return _pictureNo; }
            set
            {
                SetProperty(ref _pictureNo, value, () => PictureNo);

                // A missing holder or a holder with null Data both leave Image null, which
                // disables the delete and edit commands through the Image setter.
                var pictureData = value == 0 ? AnimalPicture?.Data : AnimalPicture2?.Data;

                if (pictureData != null)
                {
                    var bitmapSource = new BitmapImage();
                    bitmapSource.LoadFrom(pictureData);
                    Image = bitmapSource;
                }
                else
                {
                    Image = null;
                }
            }
        }

        /// <summary>
        /// Setting the image also refreshes ImageExists and re-queries the delete and edit picture
        /// commands so their enabled state follows it.
        /// </summary>
        public BitmapSource Image
        {
            get { return _image; }
            set
            {
                SetProperty(ref _image, value, () => Image);
                OnPropertyChanged(() => ImageExists);
                DeletePictureCommand.RaiseCanExecuteCommand();
                EditPictureCommand.RaiseCanExecuteCommand();
            }
        }

        public bool ImageExists
        {
            get { return Image != null; }
        }

        public MultiCheckViewModel Preferences { get; set; }
        #endregion

        #region Dictionaries

        /// <summary>
        /// These lists read straight from the Global caches on every get, so raising a change after
        /// a Global reset is enough for bindings to pick up the refreshed data.
        /// </summary>
        public IList<Kind> Kinds
        {
            get { return Global.Kinds; }
        }

        /// <summary>
        /// Null when no kind is selected.
        /// </summary>
        public IList<Race> Races
        {
            get { return SelectedKind?.Races; }
        }

        public IList<Region> Regions
        {
            get { return Global.Regions; }
        }

        public IList<Size> Sizes
        {
            get { return Global.Sizes; }
        }

        public IList<Colour> Colours
        {
            get { return Global.Colours; }
        }

        public IList<Commune> Communes
        {
            get { return Global.Communes; }
        }

        public IList<Box> Boxes
        {
            get { return Global.Boxes; }
        }

        public IList<Parameter> Parameters
        {
            get { return Global.Parameters; }
        }

        public IList<Condition> Conditions
        {
            get { return Global.Conditions; }
        }

        public int? IdUser1
        {
            get { return _idUser1; }
            set { SetProperty(ref _idUser1, value, () => IdUser1); }
        }

        /// <summary>
        /// Free text for the region and commune; OnValidate resolves them to ids on the animal by
        /// matching description or short name.
        /// </summary>
        public string SelectedRegion
        {
            get { return _selectedRegion; }
            set { SetProperty(ref _selectedRegion, value, () => SelectedRegion); }
        }

        public string SelectedCommune
        {
            get { return _selectedCommune; }
            set { SetProperty(ref _selectedCommune, value, () => SelectedCommune); }
        }

        #endregion
        #endregion

        #endregion
        #region Commands

        #region Command properties

        #region Edit picture

        public DelegateCommand EditPictureCommand { get; set; }
        #endregion

        #region Delete picture

        public DelegateCommand DeletePictureCommand { get; set; }
        #endregion

        #region Define colours

        public DelegateCommand DefineColoursCommand { get; set; }
        #endregion

        #region Define sizes

        public DelegateCommand DefineSizesCommand { get; set; }
        #endregion

        #region Define boxes

        public DelegateCommand DefineBoxesCommand { get; set; }
        #endregion

        #region Define parameters

        public DelegateCommand DefineParametersCommand { get; set; }
        #endregion

        #region Define kinds

        public DelegateCommand DefineKindsCommand { get; set; }
        #endregion

        #region Define races

        public DelegateCommand DefineRacesCommand { get; set; }
        #endregion

        #region Define preferences

        public DelegateCommand DefinePreferencesCommand { get; set; }
        #endregion

        #region Define communes

        public DelegateCommand DefineCommunesCommand { get; set; }
        #endregion

        #region Define regions

        public DelegateCommand DefineRegionsCommand { get; set; }
        #endregion

        #region Define conditions

        public DelegateCommand DefineConditionsCommand { get; set; }
        #endregion

        #endregion

        #region Date of birth menu

        /// <summary>
        /// A new menu tree is built on each get. The local SetDate takes a number of months and
        /// sets DateOfBirth to today minus that many months, so the 18 entry sets a date one and a
        /// half years back. Items built with a null action and false carry a submenu instead of an
        /// action.
        /// </summary>
        public IList<ContextMenuButonItem> SetDateOfBirthCommands
        {
            get
            {
                void SetDate(int x) => DateOfBirth = DateTime.Today.AddMonths(-x);

                return new List<ContextMenuButonItem>
                       {
                           new ContextMenuButonItem("Nieznana", () => { DateOfBirth = null; }),
                           new ContextMenuButonItem("Poniżej roku... ", null, false, new List<ContextMenuButonItem>
                                                                                     {
                                                                                         new ContextMenuButonItem("1 miesiąc", () => { SetDate(1); }),
                                                                                         new ContextMenuButonItem("2 miesiące", () => { SetDate(2); }),
                                                                                         new ContextMenuButonItem("3 miesiące", () => { SetDate(3); }),
                                                                                         new ContextMenuButonItem("4 miesiące", () => { SetDate(4); }),
                                                                                         new ContextMenuButonItem("5 miesiący", () => { SetDate(5); }),
                                                                                         new ContextMenuButonItem("6 miesiący", () => { SetDate(6); }),
                                                                                         new ContextMenuButonItem("7 miesiący", () => { SetDate(7); }),
                                                                                         new ContextMenuButonItem("8 miesiący", () => { SetDate(8); }),
                                                                                         new ContextMenuButonItem("9 miesiący", () => { SetDate(9); }),
                                                                                         new ContextMenuButonItem("10 miesiący", () => { SetDate(10); }),
                                                                                         new ContextMenuButonItem("11 miesiący", () => { SetDate(11); })
                                                                                     }),

                           new ContextMenuButonItem("1 rok", () => { SetDate(12); }),
                           new ContextMenuButonItem("1,5 roku", () => { SetDate(18); }),
                           new ContextMenuButonItem("2 lata", () => { SetDate(24); }),
                           new ContextMenuButonItem("2,5 roku", () => { SetDate(30); }),
                           new ContextMenuButonItem("3 lata", () => { SetDate(36); }),
                           new ContextMenuButonItem("4 lata", () => { SetDate(48); }),
                           new ContextMenuButonItem("5 lat", () => { SetDate(60); }),
                           new ContextMenuButonItem("6 lat", () => { SetDate(72); }),
                           new ContextMenuButonItem("7 lat", () => { SetDate(84); }),
                           new ContextMenuButonItem("8 lat", () => { SetDate(96); }),
                           new ContextMenuButonItem("9 lat", () => { SetDate(108); }),
                           new ContextMenuButonItem("10 lat", () => { SetDate(120); }),
                           new ContextMenuButonItem("Powyżej... ", null, false, new List<ContextMenuButonItem>
                                                                                {
                                                                                    new ContextMenuButonItem("11 lat", () => { SetDate(132); }),
                                                                                    new ContextMenuButonItem("12 lat", () => { SetDate(144); }),
                                                                                    new ContextMenuButonItem("13 lat", () => { SetDate(156); }),
                                                                                    new ContextMenuButonItem("14 lat", () => { SetDate(168); }),
                                                                                    new ContextMenuButonItem("15 lat", () => { SetDate(180); }),
                                                                                    new ContextMenuButonItem("16 lat", () => { SetDate(192); }),
                                                                                    new ContextMenuButonItem("17 lat", () => { SetDate(204); }),
                                                                                    new ContextMenuButonItem("18 lat", () => { SetDate(216); }),
                                                                                    new ContextMenuButonItem("19 lat", () => { SetDate(228); }),
                                                                                    new ContextMenuButonItem("20 lat", () => { SetDate(240); })
                                                                                })
                       };
            }
        }
        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// The base receives the view and 3, which matches the three pages 0 to 2 handled in
        /// OnValidate.
        /// </summary>
        public AddInputViewModel()
            : base(new AddInputView(), 3)
        {
            _configService = ServiceLocator.GetService<IConfigurationService>();
            _eventsService = ServiceLocator.GetService<IEventsService>();

            // The customer view model is built with fixed flags and no preset customer; Show can
            // preset one later through SetCustomer.
            CustomerData = new CustomerDataViewModel(true, true, true, false, null);
            OtherData = new OtherDataViewModel();

            Animal = new Animal();
            // Each preference becomes a tuple of id, description and description. The second
            // argument is a ';'-joined list of ids to tick, the same format OnSaving writes; an
            // empty string ticks none.
            Preferences = new MultiCheckViewModel(Global.Preferences.Select(x => new Tuple<int, string, string>(x.Id, x.Description, x.Description)).ToList(), string.Empty);

            EditPictureCommand = new DelegateCommand(OnEditPicture);
            DeletePictureCommand = new DelegateCommand(OnDeletePicture);

            // Every dictionary command except the picture ones is disabled unless CanDefineDict is
            // true.
            DefineKindsCommand = new DelegateCommand(OnDefineKinds, () => CanDefineDict);
            DefineRacesCommand = new DelegateCommand(OnDefineRaces, () => CanDefineDict);
            DefineColoursCommand = new DelegateCommand(OnDefineColours, () => CanDefineDict);
            DefineSizesCommand = new DelegateCommand(OnDefineSizes, () => CanDefineDict);
            DefineBoxesCommand = new DelegateCommand(OnDefineBoxes, () => CanDefineDict);
            DefineParametersCommand = new DelegateCommand(OnDefineParameters, () => CanDefineDict);
            DefinePreferencesCommand = new DelegateCommand(OnDefinePreferences, () => CanDefineDict);
            DefineCommunesCommand = new DelegateCommand(OnDefineCommunes, () => CanDefineDict);
            DefineRegionsCommand = new DelegateCommand(OnDefineRegions, () => CanDefineDict);
            DefineConditionsCommand = new DelegateCommand(OnDefineConditions, () => CanDefineDict);

            // Assigned to the field rather than through Date, so SetSchema does not run here;
            // OnInitialize selects a schema, which sets the number and quarantine date.
            _date = DateTime.Today;
        }

        #endregion

        #region Wizard

        #region Initialization

        /// <summary>
        /// Loads the company's intake schemes and picks the one marked default, otherwise the
        /// first. With an empty list SelectedSchema becomes null and SetSchema clears the prefix
        /// and number.
        /// </summary>
        protected override void OnInitialize()
        {
            Schemes = _configService.GetInputSchemes(Global.CompanyId);
            SelectedSchema = Schemes.FirstOrDefault(x => x.IsDefault) ?? Schemes.FirstOrDefault();
            
            base.OnInitialize();
        }

        /// <summary>
        /// Cancelling needs the user to confirm the question first; the base check runs only after
        /// a yes.
        /// </summary>
        protected override bool OnCanceling()
        {
            return MessageBox.ShowQuestion("Czy na pewno chcesz zrezygnować z rejestracji nowego przyjęcia?") && base.OnCanceling();
        }
        #endregion

        #region Validation
 
        /// <summary>
        /// Runs the checks for one wizard page. In each Validate call the predicate describes the
        /// failing case and the message is attached when it is true; a predicate of x =&gt; true
        /// marks the field invalid outright. A return of false stops the wizard straight away,
        /// otherwise the result comes from base.OnValidate.
        /// </summary>
        protected override bool OnValidate(int page)
        {
            if (page == 0)
            {
                // An expired demo licence for the entered date blocks the wizard before any field
                // is checked.
                if (License.Current.DemoExpired(Date))
                {
                    MessageBox.ShowError("Zakończył się okres demonstracyjny programu.\nNie można kontynuować operacji.");
                    return false;
                }

                Validate(() => Date, x => x > DateTime.Today, "Nie można wprowadzić operacji z przyszłą datą");

                // The nested checks dereference SelectedSchema, so they run only when this schema
                // check returns true.
                if (Validate(() => SelectedSchema, x => x == null, "Wybierz schemat przyjęcia"))
                {
                    // The number format is checked against the schema's number type and minimum
                    // length before the duplicate lookup.
                    if (Validate(() => Number, x => !Ellenia.Core.Services.Model.Number.IsValidNumber(x, SelectedSchema.NumberType, SelectedSchema.NumberMinLength), "Nieprawidłowy format numeru przyjęcia"))
                    {
                        // A duplicate number can be replaced with the next free one for the same
                        // date, type and prefix. If the user declines, the field is marked
                        // invalid.
                        if (_eventsService.Exist(new Number(Number, NumberPrefix), Global.CompanyId))
                        {
                            if (MessageBox.ShowQuestion("Przyjęcie o podanym numerze już istnieje.\nCzy zmienić numer na kolejny?"))
                                Number = _eventsService.GetNextInputNumber(_date, SelectedSchema.NumberType, NumberPrefix, Global.CompanyId).ToShortString();
                            else
                                Validate(() => Number, x => true, "Przyjęcie o podanym numerze już istnieje");
                        }
                    }

                    // The chip check runs in stages: format (mandatory only when the settings say
                    // so), then a lookup for another animal with the same chip excluding
                    // Animal.Id, then a confirmation. The field is marked invalid only when all
                    // pass and the user declines.
                    var chipMessage = "Istnieje już zarejestrowane zwierzę o podanym numerze chip.";
                    if (Validate(() => ChipNo, x => Global.Settings.ChipNumberIsMadatory && !StringExtensions.IsValidChip(x), "Wprowadź poprawny numer chip") 
                        && !string.IsNullOrEmpty(ChipNo) && _eventsService.ExistAnotherAnimalWithChip(Animal.Id, ChipNo) 
                        && !MessageBox.ShowQuestion($"{chipMessage}\nCzy na pewno chcesz kontynuować?", true))
                    {
                        Validate(() => ChipNo, x => true, chipMessage);
                    }

                    // The quarantine date must fall after the intake date when one is set; a null
                    // quarantine passes.
                    Validate(() => SelectedBox, x => x == null, "Wybierz numer boksu");
                    Validate(() => Quarantine, x => x != null && x <= Date, "Data kwarantanny musi być późniejsza od daty przyjęcia");

                    // A commune typed as free text is resolved by short name on every pass. If the
                    // user chooses to add it, the dictionary editor opens and the commune is looked
                    // up again; one still missing is an error.
                    if (!string.IsNullOrEmpty(SelectedCommune))
                    {
                        Animal.IdCommune = Communes.FirstOrDefault(x => x.ShortName == SelectedCommune)?.Id;
                        if (Animal.IdCommune == null)
                        {
                            if (MessageBox.ShowQuestion("Wprowadzona gmina nie istnieje w słowniku.\nCzy chcesz ją dodać do słownika?"))
                            {
                                OnDefineCommunes();
                                Animal.IdCommune = Communes.FirstOrDefault(x => x.ShortName == SelectedCommune)?.Id;
                            }
                            // The predicate ignores its argument and reads Animal.IdCommune, so
                            // the error reflects the lookup made after the editor closed.
                            Validate(() => SelectedCommune, x => Animal.IdCommune == null, "Wprowadzona gmina nie istnieje w słowniku");
                        }
                    }

                    // A region is matched by description on every pass. A new one can be added on
                    // the spot and its id written straight to the animal.
                    if (!string.IsNullOrEmpty(SelectedRegion))
                    {
                        Animal.IdRegion = Regions.FirstOrDefault(x => x.Description == SelectedRegion)?.Id;
                        if (Animal.IdRegion == null)
                        {
                            if (MessageBox.ShowQuestion("Wprowadzony rejon nie istnieje w słowniku.\nCzy chcesz dodać go do słownika?"))
                            {
                                // The new region's sequence is one past the highest existing one,
                                // for example 1, 2 and 5 give 6; DefaultIfEmpty makes it 1 for an
                                // empty dictionary. The id returned by AddRegion goes straight
                                // onto the animal.
                                Animal.IdRegion = _configService.AddRegion(Global.CompanyId, PrincipalHelper.Identity.Name, new Region
                                                                                                                            {
                                                                                                                                Description = SelectedRegion,
                                                                                                                                Sequence = Regions.Select(x => x.Sequence).DefaultIfEmpty(0).Max() + 1
                                                                                                                            });
                                // Resetting the cache and raising Regions makes the new region
                                // appear in the bound list.
                                Global.ResetRegions();
                                OnPropertyChanged(() => Regions);
                            }
                            else
                                Validate(() => SelectedRegion, x => true, "Wprowadzony region nie istnieje w słowniku");
                        }
                    }

                    Validate(() => Name, x => string.IsNullOrEmpty(x), "Wprowadź nazwę zwierzęcia");
                    Validate(() => SelectedKind, x => x == null, "Wybierz gatunek zwierzęcia");
                    Validate(() => SelectedSex, x => x == 0, "Wybierz płeć zwierzęcia");
                }
            }

            if (page == 1)
            {
                // The customer page is checked only when the schema's input type has a customer;
                // otherwise the page is skipped by OnNext and OnBack.
                if (SelectedSchema?.InputType.HasCustomer ?? false)
                {
                    if (Validate(() => CustomerData, x => !x.RunValidation(), "Wybierz lub wprowadź dane klienta"))
                    {
                        // A locked first or second customer stops the wizard with an error instead
                        // of only marking a field.
                        if (CustomerData.Customer1.Status == CustomerStatus.Locked)
                        {
                            MessageBox.ShowError($"Osoba '{CustomerData.Customer1.Name}' została zablokowana.\nNie można zarejestrować nowego przyjęcia dla tej osoby.");
                            return false;
                        }

                        if (CustomerData.Customer2 != null && CustomerData.Customer2.Status == CustomerStatus.Locked)
                        {
                            MessageBox.ShowError($"Osoba '{CustomerData.Customer2.Name}' została zablokowana.\nNie można zarejestrować nowego przyjęcia dla tej osoby.");
                            return false;
                        }
                    }
                }
            }

            if (page == 2)
            {
                Validate(() => OtherData, x => !x.RunValidation(), "Wprowadź inne dane");
                // The warning about no checked templates is raised only when page 2 is also the
                // current page; declining the question keeps the user on it.
                if (!SelectedSchema.Templates.Any(x => x.IsChecked) && SelectedPage == 2 && !MessageBox.ShowQuestion("Nie wybrano żadnego dokumentu do wydruku.\nCzy na pewno chcesz kontynuować?", true))
                {
                    return false;
                }
            }

            return base.OnValidate(page);
        }

        #endregion

        #region Saving
    
        /// <summary>
        /// Copies the form values onto Animal, builds the Input, renders the checked templates into
        /// docs and saves everything in one SaveEvent call before handing over to the base.
        /// </summary>
        protected override bool OnSaving()
        {
            Animal.ChipNo = ChipNo;
            Animal.IdBox = SelectedBox.Id;
            Animal.IdKind = SelectedKind.Id;
            Animal.Sex = SelectedSex;
            Animal.Name = Name;
            Animal.DateOfBirth = DateOfBirth;
            // The selected preference ids are stored as a ';'-joined string, so ids 3 and 7 become
            // "3;7".
            Animal.Preferences = string.Join(";", Preferences.SelectedItems.Select(x => x.Id));
            Animal.Status = Animal.IN;
            // An unknown castration date is stored as the fixed marker date, which SetAnimalData
            // maps back to CastrationDateUnknown.
            Animal.Castration = CastrationDateUnknown ? new DateTime(1900, 1, 1) : CastrationDate;

            // The commune id comes from the animal, where OnValidate placed it after resolving
            // SelectedCommune.
            var input = new Input
                        {
                            Date = Date,
                            Number = GetNumber(),
                            Schema = SelectedSchema,
                            Customer = CustomerData.Customer,
                            Description = OtherData.AdditionalInfo,
                            RegDescription = $"Przyj. zw. - {Animal.ChipNo}",
                            Quarantine = Quarantine,
                            IdCommune = Animal.IdCommune,
                            IdInputType = SelectedSchema.InputType.Id,
                            IdUser1 = IdUser1,
                            Animal = Animal
                        };
            input.SetIdentityData();

            var docs = new List<Document>();

            // docs is filled by the callback passed to DoPrintout, using codes built from the
            // animal, both pictures and the input. With no template checked it stays empty and
            // SaveEvent gets an empty list.
            var checkedTemplates = SelectedSchema.Templates.Where(x => x.IsChecked).ToList();
            if (checkedTemplates.Count > 0)
            {
                ReportViewer.DoPrintout(viewer =>
                                        {
                                            viewer.AddPlainCodes(new AnimalCodes().GetItemCodes(new AnimalCard(Animal, AnimalPicture, AnimalPicture2)))
                                                  .AddPlainCodes(new InputCodes().GetItemCodes(input))
                                                  .Generate(checkedTemplates, docs);
                                        });
            }

            _eventsService.SaveEvent(input, docs, OtherData.Schedule, AnimalPicture, AnimalPicture2);
            return base.OnSaving();
        }
        #endregion

        #region Navigation

        /// <summary>
        /// Moves one page when the schema's input type has a customer, otherwise two, so from page
        /// 0 a schema without customer goes straight to page 2. OnBack mirrors the step.
        /// </summary>
        protected override bool OnNext()
        {
            SelectedPage += SelectedSchema.InputType.HasCustomer ? 1 : 2;
            return true;
        }

        protected override bool OnBack()
        {
            SelectedPage -= SelectedSchema.InputType.HasCustomer ? 1 : 2;
            return true;
        }
        #endregion

        #region Show

        /// <summary>
        /// Optionally presets the customer and loads an existing animal before the dialog is shown;
        /// the result is that of the base Show.
        /// </summary>
        public bool Show(int? customerId, int? animalId = null)
        {
            if (customerId != null)
                CustomerData.SetCustomer(customerId.Value);

            if (animalId != null)
                SetAnimalData(animalId.Value);

            return Show();
        }
        #endregion

        #endregion

        #region Command handlers

        #region Picture and animal dictionaries

        #region Edit picture handler

        /// <summary>
        /// A null result from the picture helper leaves everything unchanged. Otherwise the image
        /// is shown and its data goes into the holder chosen by PictureNo, creating the holder if
        /// needed.
        /// </summary>
        private void OnEditPicture()
        {
            var pictureData = PicturesHelper.GetPicture(View);
            if (pictureData != null)
            {
                Image = pictureData.Image;
                if (PictureNo == 0)
                {
                    if (AnimalPicture == null)
                        AnimalPicture = new AnimalPicture();
                    AnimalPicture.Data = pictureData.Data;
                }
                else
                {
                    if (AnimalPicture2 == null)
                        AnimalPicture2 = new AnimalPicture();
                    AnimalPicture2.Data = pictureData.Data;
                }
            }
        }
        #endregion

        #region Delete picture handler

        /// <summary>
        /// Deleting clears the shown image and keeps a holder for the current picture slot with
        /// Data set to null, creating the holder when there was none.
        /// </summary>
        private void OnDeletePicture()
        {
            Image = null;
            if (PictureNo == 0)
            {
                if (AnimalPicture == null)
                    AnimalPicture = new AnimalPicture();
                AnimalPicture.Data = null;
            }
            else
            {
                if (AnimalPicture2 == null)
                    AnimalPicture2 = new AnimalPicture();
                AnimalPicture2.Data = null;
            }
        }
        #endregion

        #region Colours

        /// <summary>
        /// Each dictionary editor gets a loader, a per-item delete check and a save callback, all
        /// scoped to the company. Only when Show returns true is the Global cache reset and the
        /// bound list refreshed.
        /// </summary>
        private void OnDefineColours()
        {
            var ed = new DictionaryUpdateViewModel<Colour>("Definiuj słownik umaszczenia zwierząt", "Pozycje słownika umaszczenia",
                                                           () => _configService.GetColours(Global.CompanyId),
                                                           item => _configService.CanDeleteColour(Global.CompanyId, item.Id),
                                                           items => _configService.UpdateColours(Global.CompanyId, PrincipalHelper.Identity.Name, items));
            if (ed.Show())
            {
                Global.ResetColours();
                OnPropertyChanged(() => Colours);
            }
        }
        #endregion

        #region Sizes

        private void OnDefineSizes()
        {
            var ed = new DictionaryUpdateViewModel<Size>("Definiuj słownik rozmiarów zwierząt", "Pozycje słownika rozmiarów",
                                                         () => _configService.GetSizes(Global.CompanyId),
                                                         item => _configService.CanDeleteSize(Global.CompanyId, item.Id),
                                                         items => _configService.UpdateSizes(Global.CompanyId, PrincipalHelper.Identity.Name, items));
            if (ed.Show())
            {
                Global.ResetSizes();
                OnPropertyChanged(() => Sizes);
            }
        }
        #endregion

        #region Boxes

        /// <summary>
        /// Boxes use their own editor type but follow the same load, delete-check and save pattern.
        /// </summary>
        private void OnDefineBoxes()
        {
            var ed = new BoxUpdateViewModel(() => _configService.GetBoxes(Global.CompanyId),
                                            item => _configService.CanDeleteBox(Global.CompanyId, item.Id),
                                            items => _configService.UpdateBoxes(Global.CompanyId, PrincipalHelper.Identity.Name, items));
            if (ed.Show())
            {
                Global.ResetBoxes();
                OnPropertyChanged(() => Boxes);
            }
        }
        #endregion

        #region Parameters

        private void OnDefineParameters()
        {
            var ed = new DictionaryUpdateViewModel<Parameter>("Definiuj słownik innych parametrów", "Pozycje słownika innych parametrów",
                                                              () => _configService.GetParameters(Global.CompanyId),
                                                              item => _configService.CanDeleteParameter(Global.CompanyId, item.Id),
                                                              items => _configService.UpdateParameters(Global.CompanyId, PrincipalHelper.Identity.Name, items));
            if (ed.Show())
            {
                Global.ResetParameters();
                OnPropertyChanged(() => Parameters);
            }
        }
        #endregion
        #endregion
        #region Other dictionaries

        #region Kinds

        private void OnDefineKinds()
        {
            var ed = new DictionaryUpdateViewModel<Kind>("Definiuj słownik gatunków", "Pozycje słownika gatunków",
                                                         () => _configService.GetKinds(Global.CompanyId),
                                                         item => _configService.CanDeleteKind(Global.CompanyId, item.Id),
                                                         items => _configService.UpdateKinds(Global.CompanyId, PrincipalHelper.Identity.Name, items));

            if (ed.Show())
            {
                Global.ResetKinds();
                OnPropertyChanged(() => Kinds);
            }
        }
        #endregion

        #region Races

        /// <summary>
        /// Races belong to a kind, so editing needs a selected kind; without one a message is shown
        /// and nothing opens.
        /// </summary>
        private void OnDefineRaces()
        {
            if (SelectedKind == null)
            {
                MessageBox.ShowMessage("Definiowanie słownika ras, wymaga wcześniejszego wybrania gatunku", true);
                return;
            }

            // The editor reads the races straight from SelectedKind. On save the callback refills
            // that list, sets each race's Kind back to the selected kind and saves the whole kind
            // through UpdateKind.
            var ed = new DictionaryUpdateViewModel<Race>("Definiuj słownik ras", "Gatunek: " + SelectedKind.Description + " - pozycje słownika ras",
                                                         () => SelectedKind.Races,
                                                         item => _configService.CanDeleteRace(Global.CompanyId, item.Id),
                                                         items =>
                                                         {
                                                             SelectedKind.Races.Clear();
                                                             foreach (Race race in items)
                                                             {
                                                                 race.Kind = SelectedKind;
                                                                 SelectedKind.Races.Add(race);
                                                             }

                                                             _configService.UpdateKind(Global.CompanyId, PrincipalHelper.Identity.Name, SelectedKind);
                                                         });
            if (ed.Show())
            {
                // Kinds is re-read after the reset, so the selection is looked up again by the
                // remembered id; a kind no longer present leaves SelectedKind null.
                var selectedKindId = SelectedKind.Id;
                Global.ResetKinds();
                OnPropertyChanged(() => Kinds);
                OnPropertyChanged(() => Races);
                SelectedKind = Kinds.FirstOrDefault(x => x.Id == selectedKindId);
            }
        }
        #endregion

        #region Further dictionaries

        #region Preferences

        /// <summary>
        /// Preferences are shown through the MultiCheckViewModel, so after a reset the view model
        /// itself is replaced, not only a list refreshed.
        /// </summary>
        private void OnDefinePreferences()
        {
            var ed = new DictionaryUpdateViewModel<Preference>("Definiuj słownik preferencji adopcji", "Pozycje słownika preferencji adopcji",
                                                               () => _configService.GetPreferences(Global.CompanyId),
                                                               item => _configService.CanDeletePreference(Global.CompanyId, item.Id),
                                                               items => _configService.UpdatePreferences(Global.CompanyId, PrincipalHelper.Identity.Name, items));

            if (ed.Show())
            {
                Global.ResetPreferences();
                // The preference view model is rebuilt from the refreshed list; the ticks made
                // before editing stay on the preferences still in it.
                Preferences = new MultiCheckViewModel(Global.Preferences.Select(x => new Tuple<int, string, string>(x.Id, x.Description, x.Description)).ToList(), string.Join(";", Preferences.SelectedItems.Select(x => x.Id)));
                OnPropertyChanged(() => Preferences);
            }
        }
        #endregion

        #region Communes

        /// <summary>
        /// Also called from OnValidate when a typed commune is missing from the dictionary; the
        /// caller looks the commune up again after this returns.
        /// </summary>
        private void OnDefineCommunes()
        {
            var ed = new CommuneUpdateViewModel(() => _configService.GetCommunes(Global.CompanyId),
                                                item => _configService.CanDeleteCommune(Global.CompanyId, item.Id),
                                                items => _configService.UpdateCommunes(Global.CompanyId, PrincipalHelper.Identity.Name, items));
            if (ed.Show())
            {
                Global.ResetCommunes();
                OnPropertyChanged(() => Communes);
            }
        }
        #endregion

        #region Regions
        private void OnDefineRegions()
        {
            var ed = new DictionaryUpdateViewModel<Region>("Definiuj słownik regionów", "Pozycje słownika regionów",
                                                           () => _configService.GetRegions(Global.CompanyId),
                                                           item => _configService.CanDeleteRegion(Global.CompanyId, item.Id),
                                                           items => _configService.UpdateRegions(Global.CompanyId, PrincipalHelper.Identity.Name, items));
            if (ed.Show())
            {
                Global.ResetRegions();
                OnPropertyChanged(() => Regions);
            }
        }

        #endregion

        #region Conditions

        private void OnDefineConditions()
        {
            var ed = new DictionaryUpdateViewModel<Condition>("Definiuj słownik kondycji zwierząt", "Pozycje słownika kondycji zwierząt",
                                                              () => _configService.GetConditions(Global.CompanyId),
                                                              item => _configService.CanDeleteCondition(Global.CompanyId, item.Id),
                                                              items => _configService.UpdateConditions(Global.CompanyId, PrincipalHelper.Identity.Name, items));
            if (ed.Show())
            {
                Global.ResetConditions();
                OnPropertyChanged(() => Conditions);
            }
        }
        #endregion
        #endregion
        #endregion
        #endregion
        #region Helpers

        #region Schema

        /// <summary>
        /// With a schema, refreshes the quarantine date and sets the prefix and the next free
        /// number for the current date. Without one, the prefix and number become empty strings.
        /// </summary>
        private void SetSchema()
        {
            if (SelectedSchema != null)
            {
                SetQuarantine();
                NumberPrefix = SelectedSchema.NumberPrefix;
                Number = _eventsService.GetNextInputNumber(Date, SelectedSchema.NumberType, NumberPrefix, Global.CompanyId).ToShortString();
            }
            else
            {
                NumberPrefix = "";
                Number = "";
            }
        }
        #endregion

        #region Quarantine

        /// <summary>
        /// A quarantine date is set only when the schema defines a quarantine period and the animal
        /// is old enough: its date of birth plus the schema margin in months (0 if none) is on or
        /// before today, or the date of birth is unknown. For a 14-day period with a 3-month
        /// margin, a two-month-old animal gets none, while an older one gets the intake date plus
        /// 14 days.
        /// </summary>
        private void SetQuarantine()
        {
            if (SelectedSchema?.Quarantine != null && (DateOfBirth == null || DateOfBirth.Value.AddMonths(SelectedSchema.QuarantineMargin ?? 0) <= DateTime.Today))
            {
                Quarantine = Date.AddDays(SelectedSchema.Quarantine.Value);
            }
            else
            {
                Quarantine = null;
            }
        }
        #endregion

        #region Animal data loading

        /// <summary>
        /// Replaces Animal with the stored animal, so the chip lookup in OnValidate excludes this
        /// animal's own id and OnSaving updates it.
        /// </summary>
        private void SetAnimalData(int animalId)
        {
            Animal = _eventsService.GetAnimalData(animalId);

            ChipNo = Animal.ChipNo;

            CastrationDate = Animal.Castration;
            // The marker date stored by OnSaving for an unknown castration date turns the flag
            // back on; CastrationDate still receives the marker value.
            CastrationDateUnknown = Animal.Castration != null && Animal.Castration == new DateTime(1900, 1, 1);

            Name = Animal.Name;
            DateOfBirth = Animal.DateOfBirth;
            SelectedKind = Kinds.FirstOrDefault(x => x.Id == Animal.IdKind);
            SelectedSex = Animal.Sex;

            // Each picture is fetched only when the animal has its picture id; the first picture
            // is shown whatever PictureNo holds.
            AnimalPicture = Animal.IdPicture != null ? _eventsService.GetAnimalPicture(Animal.IdPicture.Value) : null;
            AnimalPicture2 = Animal.IdPicture2 != null ? _eventsService.GetAnimalPicture(Animal.IdPicture2.Value) : null;

            Image = LoadPicture(AnimalPicture);
        }
        #endregion

        #region Picture loading

        /// <summary>
        /// Returns null for a missing holder, otherwise a bitmap loaded from the holder's data.
        /// </summary>
        private BitmapImage LoadPicture(AnimalPicture animalPicture)
        {
            if (animalPicture == null)
                return null;

            var bitmapSource = new BitmapImage();
            bitmapSource.LoadFrom(animalPicture.Data);
            return bitmapSource;
        }
        #endregion

        #region Number

        /// <summary>
        /// Combines the typed number and prefix into the Number used by the saved Input; the
        /// duplicate check in OnValidate builds the same pair.
        /// </summary>
        public Number GetNumber()
        {
            return new Number(Number, NumberPrefix);
        }

        #endregion
        #endregion
    }
}
