/*
 * A three-page wizard that records an animal leaving the shelter as an Output event.
 * Show(idAnimal) loads the animal first. OnInitialize loads the company's output schemes, and each
 * scheme choice refills the number prefix, the next free number and the inspection type. OnNext
 * and OnBack jump over the customer page when the scheme's output type has no customer, and
 * OnValidate checks whichever page is being left. OnSaving builds the Output, renders any ticked
 * print templates into documents, saves everything through the events service and then runs the
 * optional picture and walk cleanup.
 */
namespace Ellenia.Shelter.Gui.Model.Animals
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Ellenia.Core.Gui.Model.Base;
    using Ellenia.Core.Gui.Model.Common;
    using Ellenia.Core.Gui.Reports;
    using Ellenia.Core.Services.Model;
    using Ellenia.Core.Services.Model.Config;
    using Ellenia.Shelter.Gui.Model.Common;
    using Ellenia.Shelter.Gui.Reports;
    using Ellenia.Shelter.Gui.View.Animals;
    using Ellenia.Shelter.Services.Model;
    using Ellenia.Shelter.Services.Model.Animals;
    using Ellenia.Shelter.Services.Model.Config;
    using Ellenia.Shelter.Services.Model.Events;

    public class AddOutputViewModel : WizardDialogModel
    {
        private readonly IConfigurationService _configService;
        private readonly IEventsService _eventsService;
        private DateTime _date;
        private string _numberPrefix;
        private string _number;
        private IList<OutputScheme> _schemes;
        private OutputScheme _selectedSchema;
        private string _remarks;
        private string _animalAddress;
        private int _inspectionType;
        private DateTime? _inspectionDate;
        private int? _idUser1;
        private int? _idUser2;

        public AddOutputViewModel()
            : base(new AddOutputView(), 3)
        {
            _configService = ServiceLocator.GetService<IConfigurationService>();
            _eventsService = ServiceLocator.GetService<IEventsService>();
            CustomerData = new CustomerDataViewModel(true, true, true, false, null);
            OtherData = new OtherDataViewModel();
            _date = DateTime.Today;
            // The number and date fields are disabled unless the current thread principal is in
            // role "610".
            DisableNumberAndDate = !System.Threading.Thread.CurrentPrincipal.IsInRole("610");
        }

        protected override void OnInitialize()
        {
            Schemes = _configService.GetOutputSchemes(Global.CompanyId);
            // The scheme marked as default is preferred, then the first scheme, then null for an
            // empty list. The assignment runs SetSchema, so the number fields are filled here.
            SelectedSchema = Schemes.FirstOrDefault(x => x.IsDefault) ?? Schemes.FirstOrDefault();
            base.OnInitialize();
        }

        protected override bool OnCanceling()
        {
            // Cancelling needs both a "yes" to the confirmation question and the base class's
            // consent; the question is asked first.
            return MessageBox.ShowQuestion("Czy na pewno chcesz zrezygnować z rejestracji wydania zwierzęcia?", false) && base.OnCanceling();
        }

        protected override bool OnValidate(int page)
        {
            if (page == 0)
            {
                // The demo-licence check runs only on page 0 and stops the wizard outright rather
                // than marking a field.
                if (Core.Services.Model.License.Current.DemoExpired(Date))
                {
                    MessageBox.ShowError("Zakończył się okres demonstracyjny programu.\nNie można kontynuować operacji.");
                    return false;
                }

                // Only dates after today fail, so today is accepted. For example, tomorrow is
                // rejected while today passes.
                Validate(() => Date, x => x > DateTime.Today, "Nie można wprowadzić operacji z przyszłą datą");
                // Each nested check runs only when the Validate call before it returned true. This
                // matters because the number format and duplicate checks dereference
                // SelectedSchema.
                if (Validate(() => SelectedSchema, x => x == null, "Wybierz schemat wydania"))
                    if (Validate(() => Number, x => !Core.Services.Model.Number.IsValidNumber(x, SelectedSchema.NumberType, SelectedSchema.NumberMinLength), "Nieprawidłowy format numeru wydania"))
                        if (_eventsService.Exist(new Number(Number, NumberPrefix), Global.CompanyId))
                        {
                            // On a duplicate number, declining the question marks Number as
                            // invalid. Accepting replaces it with the next number for the same
                            // date, number type and prefix.
                            if (!MessageBox.ShowQuestion("Dokument o podanym numerze już istnieje.\nCzy zmienić numer na kolejny?", false))
                                Validate(() => Number, x => true, "Dokument o podanym numerze już istnieje");
                            else
                                Number = _eventsService.GetNextOutputNumber(_date, SelectedSchema.NumberType, NumberPrefix, Global.CompanyId).ToShortString();
                        }
            }

            // Page 1: Customer data
            if (page == 1 && SelectedSchema.OutputType.HasCustomer)
            {
                // Locked-customer checks run only after the customer sub-model validates, so
                // Customer1 is expected to be present here.
                if (Validate(() => CustomerData, x => !x.RunValidation(), "Wybierz lub wprowadź dane klienta"))
                {
                    if (CustomerData.Customer1.Status == CustomerStatus.Locked)
                    {
                        MessageBox.ShowError(string.Format("Osoba '{0}' została zablokowana.\nNie można zarejestrować wydania zwierzęcia dla tej osoby.", CustomerData.Customer1.Name));
                        return false;
                    }

                    // A second customer is optional; when there is one, it must not be locked
                    // either.
                    if ((CustomerData.Customer2 != null) && (CustomerData.Customer2.Status == CustomerStatus.Locked))
                    {
                        MessageBox.ShowError(string.Format("Osoba '{0}' została zablokowana.\nNie można zarejestrować wydania zwierzęcia dla tej osoby.", CustomerData.Customer2.Name));
                        return false;
                    }
                }
            }

            // Page 2: Other data
            if (page == 2)
            {
                Validate(() => OtherData, x => !x.RunValidation(), "Wprowadź inne dane");

                // With no template ticked, the user must confirm continuing. The question appears
                // only when the wizard is also currently showing page 2.
                if (!SelectedSchema.Templates.Any(x => x.IsChecked) && (SelectedPage == 2))
                    if (!MessageBox.ShowQuestion("Nie wybrano żadnego dokumentu do wydruku.\nCzy na pewno chcesz kontynuować?"))
                        return false;
            }

            return base.OnValidate(page);
        }

        protected override bool OnSaving()
        {
            // The animal's status changes before the printout codes are built and the event is
            // saved, and both of those use this same Animal.
            Animal.Status = Animal.OUT;
            Output output = new Output
            {
                Date = Date,
                Number = new Number(Number, NumberPrefix),
                Schema = SelectedSchema,
                Customer = CustomerData.Customer,
                Description = OtherData.AdditionalInfo,
                RegDescription = string.Format("Wyd. zw. - {0}", Animal.ChipNo),
                InspectionType = InspectionType,
                InspectionDate = InspectionDate,
                Remarks = Remarks,
                AnimalAddress = AnimalAddress,
                Animal = Animal,
                IdUser1 = IdUser1,
                IdUser2 = IdUser2,
                IdOutputType = SelectedSchema.OutputType.Id
            };

            output.SetIdentityData();
            var documents = new List<Document>();

            // When nothing is ticked, no report is generated and SaveEvent receives an empty
            // document list.
            var checkedTemplates = SelectedSchema.Templates.Where(x => x.IsChecked).ToList();
            if (checkedTemplates.Count > 0)
            {
                // This is the latest Input event in the animal's event list, or null when it has
                // none.
                var lastInput = Animal.Events.OfType<Input>().LastOrDefault();

                // Code sets from the animal card, the last input and the new output are merged,
                // and then each ticked template is rendered into the documents list.
                ReportViewer.DoPrintout(viewer =>
                    viewer.AddPlainCodes(new AnimalCodes().GetItemCodes(new AnimalCard(Animal, null, null)))
                        .AddPlainCodes(new InputCodes().GetItemCodes(lastInput))
                        .AddPlainCodes(new OutputCodes().GetItemCodes(output))
                        .Generate(checkedTemplates, documents)
                );
            }

            // The output, its generated documents and the schedule from the other-data page are
            // saved in one call.
            _eventsService.SaveEvent(output, documents, OtherData.Schedule);

            // Cleanup driven by settings runs only after the output has been saved.
            if (Global.Settings.DeletePicturesAfterIssue)
            {
                _eventsService.DeleteAnimalPicture(Animal.Id, -1, PrincipalHelper.Identity.Name);
            }

            if (Global.Settings.DeleteWalksAfterIssue)
            {
                // This collects the ids of every Walk event on the animal.
                IList<int> ids = Animal.Events.OfType<Walk>().Select(x => x.Id).ToList();
                _eventsService.DeleteEvents(ids, PrincipalHelper.Identity.Name);
            }

            return base.OnSaving();
        }

        protected override bool OnNext()
        {
            // The step is 1 with a customer and 2 without. With three pages, a scheme without a
            // customer moves from page 0 straight to page 2.
            SelectedPage += SelectedSchema.OutputType.HasCustomer ? 1 : 2;
            return true;
        }

        protected override bool OnBack()
        {
            // This mirrors OnNext, so Back from page 2 returns to page 0 when the customer page
            // was skipped.
            SelectedPage -= SelectedSchema.OutputType.HasCustomer ? 1 : 2;
            return true;
        }

        public bool Show(int idAnimal)
        {
            // The animal is loaded before the dialog opens, because OnSaving and BoxNo read
            // Animal.
            Animal = _eventsService.GetAnimalData(idAnimal);
            return Show();
        }

        public bool DisableNumberAndDate { get; set; }

        public DateTime Date
        {
            get { return _date; }
            set { SetProperty(ref _date, value, () => Date); }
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

        public Animal Animal { get; set; }

        public string BoxNo
        {
            get
            {
                // This returns null when Animal is null or when no global box matches its box id.
                var box = Global.Boxes.FirstOrDefault(x => x.Id == Animal?.IdBox);
                return box?.ToString();
            }
        }

        public IList<OutputScheme> Schemes
        {
            get { return _schemes; }
            set { SetProperty(ref _schemes, value, () => Schemes); }
        }

        public OutputScheme SelectedSchema
        {
            get { return _selectedSchema; }
            set
            {
                SetProperty(ref _selectedSchema, value, () => SelectedSchema);
                // SetSchema runs on every assignment, including one with the same scheme, and each
                // run asks the service for a fresh number.
                SetSchema();
            }
        }

        public CustomerDataViewModel CustomerData { get; set; }

        public OtherDataViewModel OtherData { get; set; }

        public string Remarks
        {
            get { return _remarks; }
            set { SetProperty(ref _remarks, value, () => Remarks); }
        }

        public string AnimalAddress
        {
            get { return _animalAddress; }
            set { SetProperty(ref _animalAddress, value, () => AnimalAddress); }
        }

        public int InspectionType
        {
            get { return _inspectionType; }
            set
            {
                SetProperty(ref _inspectionType, value, () => InspectionType);
                // Choosing inspection type 1 clears any inspection date already entered.
                if (value == 1)
                    InspectionDate = null;
            }
        }

        public DateTime? InspectionDate
        {
            get { return _inspectionDate; }
            set { SetProperty(ref _inspectionDate, value, () => InspectionDate); }
        }

        public IDictionary<int, string> InspectionTypes
        {
            get { return Global.InspectionTypes; }
        }

        public IList<User> Users
        {
            get { return Global.Users; }
        }

        public int? IdUser1
        {
            get { return _idUser1; }
            set { SetProperty(ref _idUser1, value, () => IdUser1); }
        }

        public int? IdUser2
        {
            get { return _idUser2; }
            set { SetProperty(ref _idUser2, value, () => IdUser2); }
        }

        /// <summary>
        /// The prefix and number are recomputed from the current Date, but changing Date later does
        /// not refresh them. With a scheme, the inspection type is 2 when the output type has a
        /// customer and 0 otherwise. Without a scheme, all three fields reset to empty or 0.
        /// </summary>
        private void SetSchema()
        {
            if (SelectedSchema != null)
            {
                NumberPrefix = SelectedSchema.NumberPrefix;
                Number = _eventsService.GetNextOutputNumber(Date, SelectedSchema.NumberType, NumberPrefix, Global.CompanyId).ToShortString();
                InspectionType = SelectedSchema.OutputType.HasCustomer ? 2 : 0;
            }
            else
            {
                InspectionType = 0;
                NumberPrefix = "";
                Number = "";
            }
        }
    }
}
