/*
 * Drives a two-page wizard for registering a vaccination of an animal, or a one-page dialog for
 * editing an existing one, with most properties reading and writing straight through to the edited
 * Vaccination item. Schemes are loaded at initialization and filtered by the animal's kind.
 * Choosing a scheme resets the number prefix, proposes the next number and narrows the vaccine
 * list to that scheme's vaccines. Choosing a vaccine derives the validity date from the
 * vaccination date. Page validation checks date, scheme, number uniqueness and vaccine before
 * saving, which either stores a new event with generated printouts and attachments or updates the
 * existing one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Gui.Model.Common;
using Ellenia.Core.Gui.Reports;
using Ellenia.Core.Services.Model;
using Ellenia.Core.Services.Model.Config;
using Ellenia.Shelter.Gui.Model.Config;
using Ellenia.Shelter.Gui.Reports;
using Ellenia.Shelter.Gui.View.Animals;
using Ellenia.Shelter.Services.Model;
using Ellenia.Shelter.Services.Model.Animals;
using Ellenia.Shelter.Services.Model.Config;
using Ellenia.Shelter.Services.Model.Events;

namespace Ellenia.Shelter.Gui.Model.Animals
{
    public class AddVaccinationViewModel : WizardDialogModel<Vaccination>
    {
        #region Services
        private IConfigurationService _configService;
        private IEventsService _eventsService;
        #endregion

        #region Variables
        private string _numberPrefix;
        private string _number;
        private IList<VaccinationScheme> _schemes;
        private VaccinationScheme _selectedSchema;
        private IList<Vaccine> _vaccines;
        #endregion

        #region Constructors
        /// <summary>
        /// The chained constructor runs first, so _eventsService is already resolved when the
        /// animal data is fetched for the new item.
        /// </summary>
        public AddVaccinationViewModel(Animal animal)
            : this(2)
        {
            this.Item = new Vaccination()
                            {
                                Date = DateTime.Today,
                                Animal = _eventsService.GetAnimalData(animal.Id)
                            };
        }

        /// <summary>
        /// Edit mode has a single page, so the wizard shows Save instead of Next.
        /// </summary>
        public AddVaccinationViewModel(Vaccination item)
            : this(1)
        {
            Item = item;
            NextVisible = false;
            SaveVisible = true;
        }

        /// <summary>
        /// The page count doubles as the mode flag: 2 means a new registration, anything else means
        /// editing. In edit mode the number is always locked and the other-data section is hidden,
        /// whatever the user's roles.
        /// </summary>
        private AddVaccinationViewModel(int pages)
            : base(new AddVaccinationView(), pages)
        {
            var addMode = (pages == 2);
            _configService = ServiceLocator.GetService<IConfigurationService>();
            _eventsService = ServiceLocator.GetService<IEventsService>();
            Attachments = new AttachmentsViewModel(Global.Settings.ScannerDpi, Global.Settings.ScannerQuality);
            OtherData = new OtherDataViewModel();
            ShowOtherData = addMode;
            Func<bool> canOp = () => System.Threading.Thread.CurrentPrincipal.IsInRole("611");
            DefineVaccinesCommand = new DelegateCommand(OnDefineVaccines, canOp);
            DisableNumber = !System.Threading.Thread.CurrentPrincipal.IsInRole("610") || !addMode;
            DisableDate = !System.Threading.Thread.CurrentPrincipal.IsInRole("610");
        }

        #endregion

        #region Base calss overrides
        /// <summary>
        /// Kind 0 keeps schemes that apply to every animal kind. A new item takes the default
        /// scheme, or the first one if none is marked default. An existing item looks its scheme up
        /// by id, and gets null if that scheme was filtered out. Setting SelectedSchema here also
        /// runs SetSchema.
        /// </summary>
        protected override void OnInitialize()
        {
            Schemes = _configService.GetVaccinationSchemes(Global.CompanyId).Where(x => new[] {0, Item.Animal.IdKind}.Contains(x.Kind)).ToList();
            SelectedSchema = Item.Id == 0 ? (Schemes.FirstOrDefault(x => x.IsDefault) ?? Schemes.FirstOrDefault()) : Schemes.FirstOrDefault(x => (x.Id == Item.Schema?.Id));
            
            base.OnInitialize();
        }

        protected override bool OnCanceling()
        {
            // Only a new, unsaved registration asks for confirmation before cancelling. An
            // existing item cancels straight away, subject to the base class.
            return (Item.Id != 0 || MessageBox.ShowQuestion("Czy na pewno chcesz zrezygnować z rejestracji szczepienia?")) && base.OnCanceling();
        }

        protected override bool OnValidate(int page)
        {
            if (page == 0)
            {
                // The demo-expiry check returns before any field validation, so no other errors
                // are shown once it fails.
                if (License.Current.DemoExpired(Date))
                {
                    MessageBox.ShowError("Zakończył się okres demonstracyjny programu.\nNie można kontynuować operacji.");
                    return false;
                }
                Validate(() => Date, x => x > DateTime.Today, "Nie można wprowadzić operacji z przyszłą datą");
                // The number and vaccine checks are nested under the scheme check because they
                // read SelectedSchema.NumberType and NumberMinLength.
                if (Validate(() => SelectedSchema, x => x == null, "Wybierz schemat szczepienia"))
                {
                    // The duplicate lookup runs only when the number format is accepted. It
                    // combines the number with the current prefix.
                    if (Validate(() => Number, x => !Ellenia.Core.Services.Model.Number.IsValidNumber(x, SelectedSchema.NumberType, SelectedSchema.NumberMinLength), "Nieprawidłowy format numeru") &&
                        _eventsService.Exist(new Number(Number, NumberPrefix), Global.CompanyId))
                    {
                        // Accepting replaces the number with the next free one for the date and
                        // scheme. Declining records a validation error that always applies, so the
                        // page cannot pass.
                        if (MessageBox.ShowQuestion("Operacja o podanym numerze już istnieje.\nCzy zmienić numer na kolejny?"))
                        {
                            Number = _eventsService.GetNextVaccinationNumber(Date, SelectedSchema.NumberType, NumberPrefix, Global.CompanyId).ToShortString();
                        }
                        else
                        {
                            Validate(() => Number,
                                     x => true,
                                     "Operacja o podanym numerze już istnieje");
                        }
                    }

                    if (Validate(() => Vaccine, x => x == null, "Wybierz rodzaj szczepionki"))
                    {
                        // Validity is compared only once a vaccine is chosen, because ValidDate is
                        // derived from the vaccine.
                        Validate(() => ValidDate, x => x < Date, "Ważność szczepienia nie może być mniejsza od daty szczepienia");
                    }
                }
            }

            if (page == 1)
            {
                Validate(() => OtherData, x => !x.RunValidation(), "Wprowadź inne dane");

                // The no-printout warning is raised only when SelectedPage is 2, and a negative
                // answer stops validation before the base class runs.
                if (!SelectedSchema.Templates.Any(x => x.IsChecked) && SelectedPage == 2 &&
                        !MessageBox.ShowQuestion("Nie wybrano żadnego dokumentu do wydruku.\nCzy na pewno chcesz kontynuować?", true))
                {
                    return false;
                }
            }

            return base.OnValidate(page);
        }

        protected override bool OnSaving()
        {
            // The scheme and the edited fields are copied onto the item on every save, for both
            // new and existing records.
            Item.Schema = SelectedSchema;
            Item.Description = OtherData.AdditionalInfo;
            Item.ValidDate = ValidDate;
            Item.SerieAndNumber = SerieAndNumber;
            Item.IdVaccine = Vaccine.Id;
            Item.SetIdentityData();
            // The number, registration description and documents are set only for new items. An
            // update keeps the stored number even though SetSchema regenerated the Number
            // property.
            if (Item.Id == 0)
            {
                Item.Number = new Number(Number, NumberPrefix);
                Item.RegDescription = $"Szczepienie - {Item.Animal.ChipNo}";
                var documents = new List<Document>();
                var checkedTemplates = SelectedSchema.Templates.Where(x => x.IsChecked).ToList();
                if (checkedTemplates.Count > 0)
                {
                    // Printouts are built from the animal, its intake and the vaccination codes,
                    // and are collected into documents only when at least one template of the
                    // scheme is checked.
                    var animalCard = new AnimalCard(Item.Animal, null, null);
                    ReportViewer.DoPrintout(viewer => viewer
                        .AddPlainCodes(new AnimalCodes().GetItemCodes(animalCard))
                        .AddPlainCodes(new InputCodes().GetItemCodes(animalCard.Input))
                        .AddPlainCodes(new VaccinationCodes().GetItemCodes(Item))
                        .Generate(checkedTemplates, documents));
                }
                // Scanned attachments follow the generated printouts in the list passed to
                // SaveEvent.
                documents = documents.Concat(Attachments.Items).ToList();
                
                _eventsService.SaveEvent(Item, documents, OtherData.Schedule, null, null);
            }
            else
            {
                _eventsService.UpdateEvent(Item);
            }

            return base.OnSaving();
        }
        #endregion

        #region Properties
        public bool ShowOtherData { get; set; }
        public bool DisableNumber { get; set; }
        public bool DisableDate { get; set; }
        /// <summary>
        /// Changing the date recomputes ValidDate only when a vaccine is chosen and a validity date
        /// is already set. A validity date the user cleared stays empty.
        /// </summary>
        public DateTime Date
        {
            get { return Item.Date; }
            set
            {
                Item.Date = value;
                OnPropertyChanged(() => Date);
                if (Vaccine != null)
                {
                    if (ValidDate.HasValue)
                    {
                        ValidDate = Vaccine.GetValidity(Date);
                    }
                }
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
        /// <summary>
        /// This is null when the item has no animal or no global box matches the animal's box id.
        /// </summary>
        public string BoxNo
        {
            get
            {
                return Global.Boxes.FirstOrDefault(x => (x.Id == Item.Animal?.IdBox))?.ToString();
            }
        }
        public IList<VaccinationScheme> Schemes 
        {
            get { return _schemes; }
            set { SetProperty(ref _schemes, value, () => Schemes); }
        }
        /// <summary>
        /// Every assignment, including a repeated one, runs SetSchema, which overwrites
        /// NumberPrefix, Number and Vaccines.
        /// </summary>
        public VaccinationScheme SelectedSchema
        {
            get { return _selectedSchema; }
            set
            {
                SetProperty(ref _selectedSchema, value, () => SelectedSchema);
                SetSchema();
            }
        }
        public IList<User> Vets { get { return Global.Users; } }
        public int? IdUser1
        {
            get { return Item.IdUser1; }
            set
            {
                Item.IdUser1 = value;
                OnPropertyChanged(() => IdUser1);
            }
        }

        public AttachmentsViewModel Attachments { get; set; }
        public OtherDataViewModel OtherData { get; set; }

        public IList<Vaccine> Vaccines
        {
            get { return _vaccines; }
            set { SetProperty(ref _vaccines, value, () => Vaccines); }
        }
        /// <summary>
        /// The vaccine is resolved from the current Vaccines list by Item.IdVaccine, so it reads as
        /// null when the schema's list doesn't contain it. Assigning null stores id 0 and clears
        /// ValidDate.
        /// </summary>
        public Vaccine Vaccine
        {
            get
            {
                return Vaccines?.FirstOrDefault(x => (x.Id == Item.IdVaccine));
            }
            set
            {
                Item.IdVaccine = value?.Id ?? 0;
                ValidDate = value?.GetValidity(Date);
            }
        }
        public DateTime? ValidDate
        {
            get
            {
                return Item.ValidDate;
            }
            set
            {
                Item.ValidDate = value;
                OnPropertyChanged(() => ValidDate);
            }
        }
        public string SerieAndNumber
        {
            get
            {
                return Item.SerieAndNumber;
            }
            set
            {
                Item.SerieAndNumber = value;
                OnPropertyChanged(() => SerieAndNumber);
            }
        }
        #endregion

        #region Commands
        public DelegateCommand DefineVaccinesCommand { get; set; }
        
        #endregion

        #region Impelementation
        /// <summary>
        /// The update callback saves the edited vaccine list and resets the global cache. Once the
        /// dialog reports success, the list is rebuilt from Global.Vaccines, using the same scheme
        /// filter as SetSchema.
        /// </summary>
        private void OnDefineVaccines()
        {
            var model = new VaccineUpdateViewModel(() => _configService.GetVaccines(Global.CompanyId),
                                                   item => _configService.CanDeleteVaccine(Global.CompanyId, item.Id),
                                                   items =>
                                                       {
                                                           _configService.UpdateVaccines(Global.CompanyId,
                                                                                         PrincipalHelper.Identity.Name,
                                                                                         items);
                                                           Global.ResetVaccines();
                                                       });
            if(model.Show())
            {
                var tmp = SelectedSchema?.Vaccines?.Split(';');
                Vaccines =
                    Global.Vaccines.Where(
                        x => (tmp?.Contains($"{x.Id}") == true))
                        .ToList();
            }
        }

        /// <summary>
        /// The scheme's Vaccines string holds ids separated by semicolons. For "3;7" only vaccines
        /// with Id 3 or 7 are kept. Matching compares whole strings, so id 13 does not match "3". A
        /// scheme with no vaccine string yields an empty list, not null.
        /// </summary>
        private void SetSchema()
        {
            if (SelectedSchema != null)
            {
                NumberPrefix = SelectedSchema.NumberPrefix;
                // The proposed number depends on the current Date. A later date change does not
                // refresh it, only reselecting a scheme or the duplicate prompt in OnValidate
                // does.
                Number =
                    _eventsService.GetNextVaccinationNumber(
                            Date, SelectedSchema.NumberType, NumberPrefix, Global.CompanyId).ToShortString();
                var tmp = SelectedSchema.Vaccines?.Split(';');
                Vaccines =
                    Global.Vaccines.Where(
                        x => (tmp?.Contains($"{x.Id}") == true))
                        .ToList();
            }
            else
            {
                // With no scheme, the number fields are emptied and Vaccines becomes null, which
                // makes the Vaccine getter return null.
                NumberPrefix = "";
                Number = "";
                Vaccines = null;
            }
        }
        #endregion
    }
}
