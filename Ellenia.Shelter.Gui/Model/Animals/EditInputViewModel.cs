/*
 * Edits an existing animal intake record (Input) in a dialog whose pages 0 and 1 are validated
 * separately before saving. Date, chip number, quarantine and description write straight through
 * to Item. Number, box, scheme and the commune and region texts are held in the view model and
 * copied into Item during validation, scheme selection or saving. Page 0 checks the date, scheme,
 * number uniqueness, chip, box, commune and region, while page 1 checks the customer only when the
 * chosen scheme's input type has one. The dictionary commands open editors, reset the matching
 * Global cache and raise a change notification so bound lists re-read it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Threading;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Services.Model;
using Ellenia.Shelter.Gui.Helpers;
using Ellenia.Shelter.Gui.Model.Common;
using Ellenia.Shelter.Gui.Model.Config;
using Ellenia.Shelter.Gui.View.Animals;
using Ellenia.Shelter.Services.Model;
using Ellenia.Shelter.Services.Model.Animals;
using Ellenia.Shelter.Services.Model.Config;
using Ellenia.Shelter.Services.Model.Events;

namespace Ellenia.Shelter.Gui.Model.Animals
{
    /// <summary>
    /// View model for one Input; every edit ends in a single UpdateEvent call made from OnSaving.
    /// </summary>
    public class EditInputViewModel : WizardDialogModel<Input>
    {
        private readonly IEventsService _eventsService;
        private readonly IConfigurationService _configService;

        /// <summary>
        /// Order matters here: CustomerData and Item must exist before SelectedSchema is assigned,
        /// because its setter runs SetSchema, which writes to both.
        /// </summary>
        public EditInputViewModel(Input input)
            : base(new EditInputView(), 2)
        {
            _eventsService = ServiceLocator.GetService<IEventsService>();
            _configService = ServiceLocator.GetService<IConfigurationService>();

            DefineBoxesCommand = new DelegateCommand(OnDefineBoxes, () => CanDefineDict);
            DefineCommunesCommand = new DelegateCommand(OnDefineCommunes, () => CanDefineDict);
            DefineRegionsCommand = new DelegateCommand(OnDefineRegions, () => CanDefineDict);

            // określa czy zablokować modyfikację daty przyjęcia i numeru
            DisableNumberAndDate = !Thread.CurrentPrincipal.IsInRole("610");

            CustomerData = new CustomerDataViewModel(true, true, true, false, null);
            // Number is kept as a separate string and only turned back into a Number with the
            // scheme prefix in OnSaving.
            Number = input.Number.ToShortString();

            Item = input;
            CustomerData.Customer = Item.Customer;
            // SelectedBox stays null if the animal's box is no longer in the cached list, and
            // page 0 then asks for a box before OnSaving reads SelectedBox.Id.
            SelectedBox = Boxes.FirstOrDefault(x => x.Id == Item.Animal.IdBox);

            Schemes = _configService.GetInputSchemes(Global.CompanyId);
            // If no scheme matches Item.IdSchema, SelectedSchema is null, SetSchema returns early,
            // and page 0 reports the missing scheme.
            SelectedSchema = Schemes.FirstOrDefault(x => x.Id == Item.IdSchema);
        }

        protected override bool OnValidate(int page)
        {
            if (page == 0)
            {
                // The predicate given to Validate describes the failing case. Its result gates the
                // nested checks below, so SelectedSchema.NumberType is read only after the null
                // check has passed.
                Validate(() => Date, x => x > DateTime.Today, "Nie można wprowadzić operacji z przyszłą datą");

                if (Validate(() => SelectedSchema, x => x == null, "Nie wybrano schematu przyjęcia"))
                {
                    if (Validate(() => Number, x => !Ellenia.Core.Services.Model.Number.IsValidNumber(x, SelectedSchema.NumberType, SelectedSchema.NumberMinLength),
                              "Nieprawidłowy format numeru przyjęcia"))
                    {
                        // check if number already exists
                        var eventId = _eventsService.GetEventId(new Ellenia.Core.Services.Model.Number(Number, SelectedSchema.NumberPrefix), Global.CompanyId);
                        // A result of 0 is treated as no match. For example, if the number is
                        // found on event 15 while event 15 is being edited, it is accepted; if it
                        // is found on event 20, it is rejected.
                        if (eventId != 0 && eventId != Item.Id) // in case number already exists but on a different eventId
                        {
                            Ellenia.Core.Gui.Model.Base.MessageBox.ShowMessage("Przyjęcie o podanym numerze już istnieje. Wprowadź unikalny numer.");
                            // A predicate that always returns true forces an error onto Number
                            // after the message box.
                            Validate(() => Number, x => true, "Przyjęcie o podanym numerze już istnieje");
                        }
                    }
                }

                var chipExistInfo = "Istnieje już zarejestrowane zwierzę o podanym numerze chip.";
                // The format check fails only when the setting makes the chip mandatory. Otherwise
                // any text passes, and only a non-empty chip is checked for duplicates.
                if (Validate(() => ChipNo, x => Global.Settings.ChipNumberIsMadatory && !
                              x.IsValidChip(), "Wprowadź poprawny numer chip"))
                {
                    if (!string.IsNullOrEmpty(ChipNo))
                    {
                        if (_eventsService.ExistAnotherAnimalWithChip(Item.Animal.Id, ChipNo))
                        {
                            // A duplicate chip is only a warning; answering yes lets validation
                            // continue without an error.
                            if (!Ellenia.Core.Gui.Model.Base.MessageBox.ShowQuestion(chipExistInfo + "\nCzy na pewno chcesz kontynuować?"))
                                Validate(() => ChipNo, x => true, chipExistInfo);
                        }
                    }
                }

                // A null box blocks this page, and this is what lets OnSaving read SelectedBox.Id.
                Validate(() => SelectedBox, x => x == null, "Wybierz numer boksu");

                // check commune & region
                if (!string.IsNullOrEmpty(SelectedCommune))
                {
                    // Typed text is matched to a commune by ShortName exactly on every pass; the id
                    // is written into the record during validation.
                    Item.Animal.IdCommune = Communes.FirstOrDefault(x => x.ShortName == SelectedCommune)?.Id;
                    if (!Item.Animal.IdCommune.HasValue)
                    {
                        if (Ellenia.Core.Gui.Model.Base.MessageBox.ShowQuestion("Wprowadzona gmina nie istnieje w słowniku.\nCzy chcesz ją dodać do słownika?",
                            false))
                        {
                            // After the commune dictionary is edited the match is tried again; a
                            // commune still missing stays an error below.
                            OnDefineCommunes();
                            Item.Animal.IdCommune = Communes.FirstOrDefault(x => x.ShortName == SelectedCommune)?.Id;
                        }
                        Validate(() => SelectedCommune, x => !Item.Animal.IdCommune.HasValue, "Wprowadzona gmina nie istnieje w słowniku");
                    }
                }
                if (!string.IsNullOrEmpty(SelectedRegion))
                {
                    // Regions are matched by Description on every pass, not by ShortName as
                    // communes are.
                    Item.Animal.IdRegion = Regions.FirstOrDefault(x => x.Description == SelectedRegion)?.Id;
                    if (!Item.Animal.IdRegion.HasValue)
                    {
                        if (Ellenia.Core.Gui.Model.Base.MessageBox.ShowQuestion("Wprowadzony rejon nie istnieje w słowniku.\nCzy chcesz dodać go do słownika?",
                          false))
                        {
                            // The new region goes after the current last one. For sequences 1, 4
                            // and 2 it gets 5, and with no regions DefaultIfEmpty(0) gives 1.
                            var id = _configService.AddRegion(Global.CompanyId, PrincipalHelper.Identity.Name,
                                new Region { Description = SelectedRegion, Sequence = Regions.Select(x => x.Sequence).DefaultIfEmpty(0).Max() + 1 });

                            // The cache is reset so the next pass finds the new region by
                            // Description, and the notification makes the bound list reload.
                            Global.ResetRegions();
                            OnPropertyChanged(() => Regions);

                            Item.Animal.IdRegion = id;
                        }
                        else
                        {
                            // Declining to add the region leaves IdRegion null and records an
                            // error.
                            Validate(() => SelectedRegion, x => true, "Wprowadzony region nie istnieje w słowniku");
                        }
                    }
                }
            }

            if (page == 1)
            {
                // Comparing with true also covers a null SelectedSchema, which skips the customer
                // checks.
                if (SelectedSchema?.InputType.HasCustomer == true)
                {
                    if (Validate(() => CustomerData, x => !x.RunValidation(), "Wybierz lub wprowadź dane klienta"))
                    {
                        // A locked customer returns false at once and skips base.OnValidate.
                        // Customer1 is checked first, then Customer2 if one is set.
                        if (CustomerData.Customer1.Status == CustomerStatus.Locked)
                        {
                            Ellenia.Core.Gui.Model.Base.MessageBox.ShowError($"Osoba '{CustomerData.Customer1.Name}' została zablokowana.\n" +
                                                              "Nie można zarejestrować wydania zwierzęcia dla tej osoby.");
                            return false;
                        }

                        if (CustomerData.Customer2 != null && CustomerData.Customer2.Status == CustomerStatus.Locked)
                        {
                            Ellenia.Core.Gui.Model.Base.MessageBox.ShowError($"Osoba '{CustomerData.Customer2.Name}' została zablokowana.\n" +
                                              "Nie można zarejestrować wydania zwierzęcia dla tej osoby.");
                            return false;
                        }
                    }
                }
            }

            // The result for page 0, and for page 1 after its checks pass, comes from the base
            // class.
            return base.OnValidate(page);
        }

        protected override bool OnSaving()
        {
            // This relies on page 0 having validated SelectedSchema and SelectedBox as non-null.
            Item.Number = new Ellenia.Core.Services.Model.Number(Number, SelectedSchema.NumberPrefix);
            Item.Animal.IdBox = SelectedBox.Id;
            // The customer is null here when the scheme has no customer, because SetSchema cleared
            // it.
            Item.Customer = CustomerData.Customer;

            // If the update throws, base.OnSaving is never reached.
            _eventsService.UpdateEvent(Item);
            return base.OnSaving();
        }

        /// <summary>
        /// These read the Global caches on every access, so after a reset and a change
        /// notification, bindings pick up the fresh lists.
        /// </summary>
        public IList<Box> Boxes => Global.Boxes;
        public IList<Region> Regions => Global.Regions;
        public IList<Commune> Communes => Global.Communes;

        /// <summary>
        /// This is evaluated each time the three dictionary commands query whether they can run, so
        /// it follows the current principal's roles.
        /// </summary>
        public bool CanDefineDict => Thread.CurrentPrincipal.IsInRole("611");

        /// <summary>
        /// Set once in the constructor from the current principal's role.
        /// </summary>
        public bool DisableNumberAndDate { get; set; }

        /// <summary>
        /// Writes directly to Item, unlike Number, which waits for OnSaving.
        /// </summary>
        public DateTime Date
        {
            get { return Item.Date; }
            set
            {
                Item.Date = value;
                OnPropertyChanged(() => Date);
            }
        }

        string _number;
        public string Number
        {
            get { return _number; }
            set { SetProperty(ref _number, value, () => Number); }
        }

        public string ChipNo
        {
            get => Item.Animal.ChipNo;
            set
            {
                // Input is normalized with GetRealValue before it is stored; null stays null.
                Item.Animal.ChipNo = value?.GetRealValue();
                OnPropertyChanged(() => ChipNo);
            }
        }

        Box _selectedBox;
        public Box SelectedBox
        {
            get { return _selectedBox; }
            set { SetProperty(ref _selectedBox, value, () => SelectedBox); }
        }

        public DateTime? Quarantine
        {
            get { return Item.Quarantine; }
            set
            {
                Item.Quarantine = value;
                OnPropertyChanged(() => Quarantine);
            }
        }

        IList<InputScheme> _schemes;
        public IList<InputScheme> Schemes
        {
            get { return _schemes; }
            set { SetProperty(ref _schemes, value, () => Schemes); }
        }

        InputScheme _selectedSchema;
        /// <summary>
        /// SetSchema runs after every assignment, including the one made in the constructor.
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

        public string Description
        {
            get { return Item.Description; }
            set
            {
                Item.Description = value;
                OnPropertyChanged(() => Description);
            }
        }

        /// <summary>
        /// Free text matched against Communes by ShortName during page-0 validation, which writes
        /// the resulting id into Item.Animal.IdCommune.
        /// </summary>
        string _selectedCommune;
        public string SelectedCommune
        {
            get { return _selectedCommune; }
            set { SetProperty(ref _selectedCommune, value, () => SelectedCommune); }
        }

        /// <summary>
        /// Free text matched against Regions by Description during page-0 validation.
        /// </summary>
        string _selectedRegion;
        public string SelectedRegion
        {
            get { return _selectedRegion; }
            set { SetProperty(ref _selectedRegion, value, () => SelectedRegion); }
        }

        public CustomerDataViewModel CustomerData { get; set; }

        /// <summary>
        /// Shows Next when the scheme needs a customer page and Save otherwise, and copies the
        /// scheme and its input type id into Item.
        /// </summary>
        void SetSchema()
        {
            if (SelectedSchema == null)
                return;

            NextVisible = SelectedSchema.InputType.HasCustomer;
            SaveVisible = !SelectedSchema.InputType.HasCustomer;
            Item.Schema = SelectedSchema;
            Item.IdInputType = SelectedSchema.InputType.Id;
            // Clearing the customer here means OnSaving writes a null customer for schemes without
            // one.
            if (!SelectedSchema.InputType.HasCustomer)
            { CustomerData.Customer = null; }
        }

        #region Wykonaj akcję "Definiuj słowniki"

        public DelegateCommand DefineBoxesCommand { get; set; }
        /// <summary>
        /// Opens the box editor with three delegates for load, delete check and save. Only a true
        /// result from Show resets the cache and notifies, and SelectedBox keeps its old instance.
        /// </summary>
        private void OnDefineBoxes()
        {
            var vm = new BoxUpdateViewModel(
                () => _configService.GetBoxes(Global.CompanyId),
                (item) => _configService.CanDeleteBox(Global.CompanyId, item.Id),
                (items) => _configService.UpdateBoxes(Global.CompanyId, PrincipalHelper.Identity.Name, items));

            if (vm.Show())
            {
                Global.ResetBoxes();
                OnPropertyChanged(() => Boxes);
            }
        }

        public DelegateCommand DefineCommunesCommand { get; set; }
        /// <summary>
        /// Also called from page-0 validation. Resetting the cache here is what lets the retry
        /// match there see communes that were just added.
        /// </summary>
        private void OnDefineCommunes()
        {
            var vm = new CommuneUpdateViewModel(
                () => _configService.GetCommunes(Global.CompanyId),
                (item) => _configService.CanDeleteCommune(Global.CompanyId, item.Id),
                (items) => _configService.UpdateCommunes(Global.CompanyId, PrincipalHelper.Identity.Name, items));

            if (vm.Show())
            {
                Global.ResetCommunes();
                OnPropertyChanged(() => Communes);
            }
        }

        public DelegateCommand DefineRegionsCommand { get; set; }
        /// <summary>
        /// Same pattern as the other editors, using the generic dictionary editor with its own
        /// titles.
        /// </summary>
        private void OnDefineRegions()
        {
            var vm = new DictionaryUpdateViewModel<Region>("Definiuj słownik regionów", "Pozycje słownika regionów",
                () => _configService.GetRegions(Global.CompanyId),
                (item) => _configService.CanDeleteRegion(Global.CompanyId, item.Id),
                (items) => _configService.UpdateRegions(Global.CompanyId, PrincipalHelper.Identity.Name, items));

            if (vm.Show())
            {
                Global.ResetRegions();
                OnPropertyChanged(() => Regions);
            }
        }

        #endregion
    }
}
