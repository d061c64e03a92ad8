/*
 * Collects and checks the data of an inspection for one animal in a wizard dialog, then saves it
 * as an Inspection event with any documents printed from checked templates. Show(idAnimal) loads
 * the animal first. OnInitialize then loads the company's schemes and picks one, and each change
 * through SelectedSchema refills the prefix and next number and resets the next-inspection type.
 * OnValidate checks a page before the wizard moves on. OnSaving builds the event, generates
 * documents and passes both to the events service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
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
    public class AddInspectionViewModel : WizardDialogModel
    {
        #region Private fields

        /// <summary>
        /// Both services are resolved once in the constructor and serve scheme lookup, numbering,
        /// duplicate checks, loading the animal and saving.
        /// </summary>
        private IConfigurationService _configService;
        private IEventsService _eventsService;

        private DateTime _date;
        private String _numberPrefix;
        private String _number;
        private IList<InspectionScheme> _schemes;
        private InspectionScheme _selectedSchema;
        private Int32 _inspectionResult;
        private Int32? _idUser1;
        private String _inspectionRemarks;
        private Int32 _nextInspectionType;
        private DateTime? _nextInspectionDate;

        #endregion

        #region Public properties

        /// <summary>
        /// True when the current user lacks the role named "610". Set once in the constructor, with
        /// no change notification.
        /// </summary>
        public Boolean DisableNumberAndDate { get; set; }

        public DateTime Date
        {
            get { return _date; }
            set { SetProperty(ref _date, value, () => Date); }
        }

        public String NumberPrefix
        {
            get { return _numberPrefix; }
            set { SetProperty(ref _numberPrefix, value, () => NumberPrefix); }
        }

        public String Number
        {
            get { return _number; }
            set { SetProperty(ref _number, value, () => Number); }
        }

        /// <summary>
        /// Set by Show(idAnimal) before the dialog opens; OnSaving reads its events and chip
        /// number, so it must be set by then.
        /// </summary>
        public Animal Animal { get; set; }

        public String BoxNo
        {
            // Text of the box whose Id equals the animal's IdBox; null when no animal is loaded or
            // no box matches.
            get { return Global.Boxes.FirstOrDefault(x => Animal != null && x.Id == Animal.IdBox)?.ToString(); }
        }

        public IList<InspectionScheme> Schemes
        {
            get { return _schemes; }
            set { SetProperty(ref _schemes, value, () => Schemes); }
        }

        public InspectionScheme SelectedSchema
        {
            get { return _selectedSchema; }
            // Setting the schema also refills prefix, number and next-inspection type through
            // SetSchema, so picking another schema replaces a number typed by hand.
            set 
            { 
                SetProperty(ref _selectedSchema, value, () => SelectedSchema);
                SetSchema();
            }
        }

        public OtherDataViewModel OtherData { get; set; }

        public IDictionary<Int32, String> InspectionTypes
        {
            get { return Global.InspectionTypes; }
        }
        public IDictionary<Int32, String> InspectionResults
        {
            get { return Global.InspectionResults; }
        }
        public IList<User> Users
        {
            get { return Global.Users; }
        }

        public Int32 InspectionResult
        {
            get { return _inspectionResult; }
            set { SetProperty(ref _inspectionResult, value, () => InspectionResult); }
        }
        public Int32? IdUser1
        {
            get { return _idUser1; }
            set { SetProperty(ref _idUser1, value, () => IdUser1); }
        }

        public String InspectionRemarks
        {
            get { return _inspectionRemarks; }
            set { SetProperty(ref _inspectionRemarks, value, () => InspectionRemarks); }
        }

        public Int32 NextInspectionType
        {
            get { return _nextInspectionType; }
            set
            {
                SetProperty(ref _nextInspectionType, value, () => NextInspectionType);
                // Type 1 clears NextInspectionDate, and OnValidate demands a date only for other
                // types; e.g. switching from 2 back to 1 drops a date already entered.
                if (value == 1)
                    NextInspectionDate = null;
            }
        }
        public DateTime? NextInspectionDate
        {
            get { return _nextInspectionDate; }
            set { SetProperty(ref _nextInspectionDate, value, () => NextInspectionDate); }
        }

        #endregion

        #region Constructors

        public AddInspectionViewModel() :
            base(new AddInspectionView(), 2)
        {
            _configService = ServiceLocator.GetService<IConfigurationService>();
            _eventsService = ServiceLocator.GetService<IEventsService>();

            OtherData = new OtherDataViewModel();

            // Starts at today; OnValidate rejects any later date.
            _date = DateTime.Today;

            DisableNumberAndDate = 
                !Thread.CurrentPrincipal.IsInRole("610");
        }

        #endregion

        #region ViewModel overrides

        protected override void OnInitialize()
        {
            // Schemes must be loaded before SelectedSchema is set, because the choice comes from
            // this list: the one flagged IsDefault, else the first, else null for an empty list.
            Schemes = _configService.GetInspectionSchemes(Global.CompanyId);

            SelectedSchema =
                Schemes.FirstOrDefault(x => x.IsDefault) ?? Schemes.FirstOrDefault();

            base.OnInitialize();
        }

        protected override Boolean OnCanceling()
        {
            // Cancelling needs the user's confirmation first; the base check runs only if they
            // agree, since && stops at the first false.
            return MessageBox.ShowQuestion("Czy na pewno chcesz zrezygnować z rejestracji kontroli adopcyjnej?") &&
                base.OnCanceling();
        }

        /// <summary>
        /// For each page, Validate takes a predicate that is true for an invalid value, plus the
        /// message to show.
        /// </summary>
        protected override Boolean OnValidate(Int32 page)
        {
            if (page == 0)
            {
                // An expired demo licence for the chosen date stops page 0 at once, before any
                // field is checked.
                if (License.Current.DemoExpired(Date))
                {
                    MessageBox.ShowError(
                        "Zakończył się okres demonstracyjny programu.\nNie można kontynuować operacji.");

                    return false;
                }
                Validate(() => Date, x => x > DateTime.Today, "Nie można wprowadzić operacji z przyszłą datą");
                // The number checks are nested here because they read the schema's number type and
                // minimum length, which need a selected schema.
                if (Validate(() => SelectedSchema, x => x == null, "Wybierz schemat przyjęcia"))
                {
                    // Only a well-formed number is looked up among existing events by number and
                    // prefix. If the user declines renumbering, the field is flagged by an
                    // always-true predicate; otherwise it gets the next number for the date,
                    // schema type and prefix.
                    if (Validate(() => Number,
                            x =>
                                !Core.Services.Model.Number.IsValidNumber(x, SelectedSchema.NumberType, SelectedSchema.NumberMinLength),
                            "Nieprawidłowy format numeru przyjęcia") &&
                            _eventsService.Exist(new Core.Services.Model.Number(Number, NumberPrefix), Global.CompanyId))
                    {
                        if (!MessageBox.ShowQuestion("Przyjęcie o podanym numerze już istnieje." +
                                "\nCzy zmienić numer na kolejny?"))
                            Validate(() => Number, _ => true, "Przyjęcie o podanym numerze już istnieje");
                        else
                            Number = _eventsService.GetNextInspectionNumber(_date, SelectedSchema.NumberType, NumberPrefix,
                                Global.CompanyId).ToShortString();
                    }

                    Validate(() => InspectionResult, x => x==0, "Określ wynik kontroli");

                    Validate(() => IdUser1, x => !x.HasValue, "Określ osobę kontrolującą");

                    // The date is required only when NextInspectionType is not 1, matching the
                    // setter that clears it for type 1.
                    Validate(() => NextInspectionDate,
                        x => NextInspectionType != 1 && !x.HasValue, "Wprowadź danę następnej kontroli");
                }
            }
            if (page == 1)
            {
                Validate(() => OtherData, x => !x.RunValidation(), "Wprowadź inne dane");

                // The warning about no checked templates appears only while moving to page 2.
                // Declining it stops the wizard without running the base validation.
                if (!SelectedSchema.Templates.Any(x => x.IsChecked) && SelectedPage == 2)
                {
                    if (!MessageBox.ShowQuestion("Nie wybrano żadnego dokumentu do wydruku." +
                        "\nCzy na pewno chcesz kontynuować?", true))
                        return false;
                }
            }

            return base.OnValidate(page);
        }

        protected override Boolean OnSaving()
        {
            // The animal's most recent Output event, if any, becomes the inspection's IdOutput;
            // with none it stays null.
            Event lastOutput = Animal.Events.OfType<Output>().LastOrDefault();

            var inspection = new Inspection
                                 {
                                     Date = Date,
                                     Number = new Core.Services.Model.Number(Number, NumberPrefix),
                                     Schema = SelectedSchema,
                                     Description = OtherData.AdditionalInfo,
                                     RegDescription = $"Lecz. zw. - {Animal.ChipNo}",
                                     Animal = Animal,
                                     Result = InspectionResult,
                                     IdOutput = lastOutput?.Id,
                                     IdUser1 = IdUser1,
                                     Remarks = InspectionRemarks,
                                     NextInspectionType = NextInspectionType,
                                     NextInspectionDate = NextInspectionDate
                                 };
            inspection.SetIdentityData();

            // Stays empty when no template is checked, so SaveEvent then gets no documents.
            var documents = new List<Document>();
            var checkedTemplates = SelectedSchema.Templates.Where(x => x.IsChecked).ToList();
            if (checkedTemplates.Count > 0)
            {
                var animalCard = new AnimalCard(Animal);

                // Templates are filled from codes for the animal card, its input and output, and
                // the new inspection; Generate adds the produced documents to the list.
                ReportViewer.DoPrintout(viewer =>
                    viewer.AddPlainCodes(new AnimalCodes().GetItemCodes(animalCard))
                        .AddPlainCodes(new InputCodes().GetItemCodes(animalCard.Input))
                        .AddPlainCodes(new OutputCodes().GetItemCodes(animalCard.Output))
                        .AddPlainCodes(new InspectionCodes().GetItemCodes(inspection))
                        .Generate(checkedTemplates, documents));
            }
            // Saving comes after printing, so the documents produced above go in the same call as
            // the event.
            _eventsService.SaveEvent(inspection, documents, OtherData.Schedule, null, null);

            return base.OnSaving();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Loads the animal before showing the dialog, so BoxNo and OnSaving have data; returns the
        /// base Show result.
        /// </summary>
        public Boolean Show(Int32 idAnimal)
        {
            Animal = _eventsService.GetAnimalData(idAnimal);

            return Show();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Called from the SelectedSchema setter. The number uses the Date current at that moment,
        /// so a later Date change does not recompute it. Both branches set type 1, which also
        /// clears NextInspectionDate.
        /// </summary>
        private void SetSchema()
        {
            if (SelectedSchema != null)
            {
                NumberPrefix = SelectedSchema.NumberPrefix;
                Number = _eventsService.GetNextInspectionNumber(Date,
                    SelectedSchema.NumberType, NumberPrefix, Global.CompanyId).ToShortString();

                NextInspectionType = 1;
            }
            else
            {
                // With no schema the prefix and number are blanked, and page 0 validation stops at
                // the missing schema.
                NumberPrefix = "";
                Number = "";
                NextInspectionType = 1;
            }
        }

        #endregion

    }
}
