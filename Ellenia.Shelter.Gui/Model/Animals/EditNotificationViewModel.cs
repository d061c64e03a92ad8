/*
 * Edits the most recent Notification event of an animal in a wizard dialog and writes the changes
 * back through the events service. The constructor loads the animal, takes that event as Item and
 * matches its stored scheme in the company's list. Date, ChipNo and Description read and write
 * Item directly, while customer data stays in CustomerData until OnSaving copies it back. Two
 * commands sharing a check for the role named "611" open dictionary editors for communes and
 * regions and refresh the shared lists after a saved edit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Gui.Reports;
using Ellenia.Core.Services.Model;
using Ellenia.Core.Services.Model.Config;
using Ellenia.Shelter.Gui.Helpers;
using Ellenia.Shelter.Gui.Model.Common;
using Ellenia.Shelter.Gui.Model.Config;
using Ellenia.Shelter.Gui.Reports;
using Ellenia.Shelter.Gui.View.Animals;
using Ellenia.Shelter.Services.Model;
using Ellenia.Shelter.Services.Model.Animals;
using Ellenia.Shelter.Services.Model.Config;
using Ellenia.Shelter.Services.Model.Events;

namespace Ellenia.Shelter.Gui.Model.Animals
{
    public class EditNotificationViewModel : WizardDialogModel<Notification>
    {
        #region Private fields

        private IEventsService _eventsService;
        private IConfigurationService _configService;
        private IList<NotificationScheme> _schemes;
        private NotificationScheme _selectedSchema;

        #endregion

        #region Public properties

        /// <summary>
        /// True when the current user lacks the role named "610"; set once in the constructor.
        /// </summary>
        public Boolean DisableNumberAndDate { get; set; }

        /// <summary>
        /// No backing field: the value lives in Item, and OnPropertyChanged keeps the view in step.
        /// </summary>
        public DateTime Date
        {
            get { return Item.Date;}
            set
            {
                Item.Date = value;
                OnPropertyChanged(() => Date);
            }
        }

        public String ChipNo
        {
            get { return Item.Animal.ChipNo; }
            set 
            { 
                // A null value is stored as null; any other value passes through GetRealValue
                // before it reaches the animal.
                Item.Animal.ChipNo = value != null ? value.GetRealValue() : null;
                OnPropertyChanged(() => ChipNo);
            }
        }

        public IList<NotificationScheme> Schemes
        {
            get { return _schemes; }
            set { SetProperty(ref _schemes, value, () => Schemes); }
        }

        public NotificationScheme SelectedSchema
        {
            get { return _selectedSchema; }
            // Setting the schema writes it and its notification type into Item through SetSchema.
            set { SetProperty(ref _selectedSchema, value, () => SelectedSchema); SetSchema(); }
        }

        public String Description
        {
            get { return Item.Description; }
            set
            {
                Item.Description = value;
                OnPropertyChanged(() => Description);
            }
        }

        public Animal Animal { get { return Item.Animal; } }

        public IList<Region> Regions { get { return Global.Regions; } }

        public IList<Commune> Communes { get { return Global.Communes; } }

        public CustomerDataViewModel CustomerData { get; set; }

        public DelegateCommand DefineCommunesCommand { get; set; }

        #endregion

        #region Constructors

        public EditNotificationViewModel(Int32 idAnimal)
            : base(new EditNotificationView(), 2)
        {
            _eventsService = ServiceLocator.GetService<IEventsService>();
            _configService = ServiceLocator.GetService<IConfigurationService>();

            DisableNumberAndDate =
                !Thread.CurrentPrincipal.IsInRole("610");
            CustomerData = new CustomerDataViewModel(true, true, true);

            var animalData = _eventsService.GetAnimalData(idAnimal);
            // Item is the last Notification among the animal's events. The lines below read it, so
            // the animal needs at least one.
            Item = animalData.Events.OfType<Notification>().LastOrDefault();
            CustomerData.Customer = Item.Customer;

            Schemes = _configService.GetNotificationSchemes(Global.CompanyId);
            // Matched by Item.IdSchema; the setter calls SetSchema, which replaces Item.Schema
            // with the list's instance when a match exists.
            SelectedSchema = Schemes.FirstOrDefault(x => x.Id == Item.IdSchema);

            // One role check serves both commands below.
            Func<Boolean> commonRoleFunc =
                () => Thread.CurrentPrincipal.IsInRole("611");

            DefineCommunesCommand = new DelegateCommand(OnDefineCommunes,commonRoleFunc);
            DefineRegionsCommand = new DelegateCommand(OnDefineRegions,commonRoleFunc);
        }

        #endregion

        #region ViewModel overrides

        protected override Boolean OnValidate(Int32 page)
        {
            if (page == 0)
            {
                Validate(() => Date, x => x > DateTime.Today, "Nie można wprowadzić operacji z przyszłą datą");
                var message = "Istnieje już zarejestrowane zgłoszenie dla zwierzęcia o podanym numerze chip.";
                // An empty chip or a valid one passes. Only then is the chip looked up on other
                // animals, and if one has it the user may continue, or the field is flagged with
                // the same message.
                if (Validate(() => ChipNo, x => !x.IsEmptyOrValidChip(), "Wprowadź poprawny numer chip"))
                    if(_eventsService.ExistAnotherAnimalWithChip(Item.Animal.Id, ChipNo)
                        && !MessageBox.ShowQuestion(message + "\nCzy na pewno chcesz kontynuować?", true))
                        Validate(() => ChipNo, _ => true, message);
            }
            if (page == 1)
            {
                // Locked customers are checked only after the customer data validate. Customer2 is
                // checked only when present, and either lock returns false at once, skipping the
                // base validation.
                if (Validate(() => CustomerData, 
                        x => !x.RunValidation(), "Wybierz lub wprowadź dane klienta"))
                {
                    if (CustomerData.Customer1.Status == CustomerStatus.Locked)
                    {
                        MessageBox.ShowError(
                            $"Osoba '{CustomerData.Customer1.Name}' została zablokowana." +
                            "\nNie można zarejestrować zgłoszenia dla tej osoby.");
                        return false;
                    }
                    if (CustomerData.Customer2 != null && CustomerData.Customer2.Status == CustomerStatus.Locked)
                    {
                        MessageBox.ShowError(
                            $"Osoba '{CustomerData.Customer2.Name}' została zablokowana." +
                            "\nNie można zarejestrować zgłoszenia dla tej osoby.");
                        return false;
                    }
                }
            }

            return base.OnValidate(page);
        }

        protected override Boolean OnSaving()
        {
            // Customer data reaches Item only here, and nothing is stored until UpdateEvent runs.
            Item.Customer = CustomerData.Customer;
            _eventsService.UpdateEvent(Item);

            return base.OnSaving();
        }

        #endregion

        #region Private methods

        private void OnDefineCommunes()
        {
            // The editor gets delegates to load the company's communes, ask whether one can be
            // deleted, and save the list under the current identity's name.
            var updView = new CommuneUpdateViewModel(
                () => _configService.GetCommunes(Global.CompanyId),
                item => _configService.CanDeleteCommune(Global.CompanyId, item.Id),
                items =>
                    _configService.UpdateCommunes(Global.CompanyId, PrincipalHelper.Identity.Name, items));
            // After a saved edit the cached communes are reset and Communes is raised, so bound
            // lists fetch the new values.
            if (updView.Show())
            {
                Global.ResetCommunes();
                OnPropertyChanged(() => Communes);
            }
        }

        public DelegateCommand DefineRegionsCommand { get; set; }
        private void OnDefineRegions()
        {
            // Same pattern as communes: delegates load, check deletion and save the company's
            // regions, and a saved edit resets the cache and raises Regions.
            var model = new DictionaryUpdateViewModel<Region>(
                "Definiuj słownik regionów",
                "Pozycje słownika regionów",
                () => _configService.GetRegions(Global.CompanyId),
                item => _configService.CanDeleteRegion(Global.CompanyId, item.Id),
                vals => _configService.UpdateRegions(Global.CompanyId, PrincipalHelper.Identity.Name, vals));

            if (model.Show())
            {
                Global.ResetRegions();
                OnPropertyChanged(() => Regions);
            }
        }

        private void SetSchema()
        {
            // A scheme missing from the company's list (e.g. deleted) leaves the stored one.
            if (SelectedSchema == null)
                return;

            // Copies the scheme and its notification type into the event being edited.
            Item.Schema = SelectedSchema;
            Item.IdNotificationType = SelectedSchema.NotificationType;
        }

        #endregion
    }
}
