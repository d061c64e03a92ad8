/*
 * Drives a wizard that registers a new animal notification. Page 0 holds the number, date, chip
 * and basic animal data, page 1 the reporting customer, and page 2 other data and printouts.
 * OnInitialize loads the notification schemes and picks one, and every later change of the scheme
 * or the date goes through SetSchema to fetch the next number. OnValidate marks bad fields through
 * Validate and returns false at once on demo expiry, a blocked customer or a declined printout
 * prompt. OnSaving copies the form into Animal, builds the Notification, prints any checked
 * templates into a document list and passes it all, with schedule and picture, to the events
 * service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Windows.Media.Imaging;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Gui.Model.Common;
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
using MessageBox = Ellenia.Core.Gui.Model.Base.MessageBox;
using CoreConfig = Ellenia.Core.Services.Model.Config;
using PrincipalHelper = Ellenia.Core.Services.Model.PrincipalHelper;
using ServiceLocator = Ellenia.Core.Services.Model.ServiceLocator;

namespace Ellenia.Shelter.Gui.Model.Animals
{
  public class AddNotificationViewModel : WizardDialogModel
  {
    /// <summary>
    /// Resolved once in the constructor; OnInitialize and the Define commands use it to load and
    /// save schemes and dictionaries.
    /// </summary>
    private IConfigurationService _configService;
    /// <summary>
    /// Used for number generation, duplicate checks and the final SaveEvent.
    /// </summary>
    private IEventsService _eventsService;

    public AddNotificationViewModel()
      : base(new AddNotificationView(), 3)
    {
      _configService = ServiceLocator.GetService<IConfigurationService>();
      _eventsService = ServiceLocator.GetService<IEventsService>();

      CustomerData = new CustomerDataViewModel(true, true, true, false, null);
      OtherData = new OtherDataViewModel();
      Animal = new Animal();

      AddPictureCommand = new DelegateCommand(OnAddPicture);
      DeletePictureCommand = new DelegateCommand(OnDeletePicture);

      // The role check runs inside the lambda, so each CanExecute query re-reads the current
      // principal instead of a value captured at construction.
      Func<bool> canDefineDict = () => Thread.CurrentPrincipal.IsInRole("611");

      DefineKindsCommand = new DelegateCommand(OnDefineKinds, canDefineDict);
      // Races belong to a kind, so defining them also needs a selected kind; the SelectedKind
      // setter re-raises this command's CanExecute.
      DefineRacesCommand = new DelegateCommand(OnDefineRaces, () => SelectedKind != null && canDefineDict());
      DefineColoursCommand = new DelegateCommand(OnDefineColours, canDefineDict);
      DefineSizesCommand = new DelegateCommand(OnDefineSizes, canDefineDict);
      DefineCommunesCommand = new DelegateCommand(OnDefineCommunes, canDefineDict);
      DefineRegionsCommand = new DelegateCommand(OnDefineRegions, canDefineDict);

      // Writes the backing field rather than Date, so SetSchema is not triggered before
      // OnInitialize has chosen a scheme.
      _date = DateTime.Today;
      // Evaluated once here; users without role 610 get the number and date fields disabled for
      // the life of the dialog.
      DisableNumberAndDate = !Thread.CurrentPrincipal.IsInRole("610");
    }

    protected override void OnInitialize()
    {
      Schemes = _configService.GetNotificationSchemes(Global.CompanyId);
      // Prefers the scheme flagged as default, else the first one; with an empty list
      // SelectedSchema becomes null and SetSchema clears prefix and number. Setting it here also
      // fetches the first number.
      SelectedSchema = Schemes.FirstOrDefault(x => x.IsDefault) ?? Schemes.FirstOrDefault();

      base.OnInitialize();
    }

    protected override bool OnCanceling()
    {
      // The question runs first and && short-circuits, so base.OnCanceling is reached only after
      // the user confirms.
      return MessageBox.ShowQuestion("Czy na pewno chcesz zrezygnować z rejestracji nowego przyjęcia?")
        && base.OnCanceling();
    }

    protected override bool OnValidate(int page)
    {
      if (page == 0)
      {
        if (License.Current.DemoExpired(Date))
        {
          MessageBox.ShowError("Zakończył się okres demonstracyjny programu.\nNie można kontynuować operacji.");
          return false;
        }
        // Validate returns true when the field passes its check; its result is not used here, so a
        // future date is flagged but the remaining checks still run and report their own errors.
        Validate(() => Date, x => x > DateTime.Today, "Nie można wprowadzić operacji z przyszłą datą");

        // All remaining page 0 checks are nested here, so without a scheme only the scheme error
        // is reported; the number check needs the scheme's type and minimum length.
        if (Validate(() => SelectedSchema, x => x == null, "Wybierz schemat zgłoszenia"))
        {
          if (Validate(() => Number, IsInvalidNumber, "Nieprawidłowy format numeru zgłoszenia"))
          {
            // On a duplicate the user either accepts the next number for _date, or the Number
            // field is marked with an always-failing predicate (x => true).
            if (_eventsService.Exist(new Core.Services.Model.Number(Number, NumberPrefix), Global.CompanyId))
            {
              if (MessageBox.ShowQuestion("Zgłoszenie o podanym numerze już istnieje.\nCzy zmienić numer na kolejny?"))
                Number = _eventsService.GetNextNotificationNumber(_date, SelectedSchema.NumberType, NumberPrefix, Global.CompanyId).ToShortString();
              else
                Validate(() => Number, x => true, "Zgłoszenie o podanym numerze już istnieje");
            }
          }

          const string existMessage = "Istnieje już zarejestrowane zgłoszenie dla zwierzęcia o podanym numerze chip.";
          // The duplicate lookup runs only for a well-formed chip, and an empty chip counts as
          // well-formed (see IsInvalidChip). The user may keep a duplicate; only declining the
          // prompt marks the field.
          if (Validate(() => ChipNo, IsInvalidChip, "Wprowadź poprawny numer chip") 
            && _eventsService.ExistAnotherAnimalWithChip(0, ChipNo) && !MessageBox.ShowQuestion(existMessage + "\nCzy na pewno chcesz kontynuować?", true))
              Validate(() => ChipNo, x => true, existMessage);

          Validate(() => Name, x => string.IsNullOrEmpty(x), "Wprowadź nazwę zwierzęcia");

          Validate(() => SelectedKind, x => x == null, "Wybierz gatunek zwierzęcia");
          // Sex 0 is treated as not chosen.
          Validate(() => SelectedSex, x => x == 0, "Wybierz płeć zwierzęcia");
        }
      }
      if (page == 1)
      {
        // The blocked-customer checks run only after the customer data passes its own validation.
        // Customer2 is optional and null-checked, while Customer1 is read directly.
        if (Validate(() => CustomerData, x => !x.RunValidation(), "Wybierz lub wprowadź dane zgłaszającego"))
        {
          if (CustomerData.Customer1.Status == CustomerStatus.Nieczynny)
          {
            MessageBox.ShowError(String.Format("Osoba '{0}' została zablokowana.\nNie można zarejestrować nowego zgłoszenia dla tej osoby.", CustomerData.Customer1.Name));
            return false;
          }
          if (CustomerData.Customer2 != null && CustomerData.Customer2.Status == CustomerStatus.Nieczynny)
          {
            MessageBox.ShowError(String.Format("Osoba '{0}' została zablokowana.\nNie można zarejestrować nowego zgłoszenia dla tej osoby.", CustomerData.Customer2.Name));
            return false;
          }
        }
      }
      if (page == 2)
      {
        Validate(() => OtherData, x => !x.RunValidation(), "Wprowadź inne dane");

        // The SelectedPage condition limits this prompt to the page actually on screen; declining
        // returns false before the base validation is reached.
        if (!SelectedSchema.Templates.Any(x => x.IsChecked) && SelectedPage == 2)
        {
          if (!MessageBox.ShowQuestion("Nie wybrano żadnego dokumentu do wydruku.\nCzy na pewno chcesz kontynuować?", true))
            return false;
        }
      }
      return base.OnValidate(page);
    }

    protected override bool OnSaving()
    {
      // Form fields are copied into the Animal created in the constructor, which is then attached
      // to the notification.
      Animal.ChipNo = ChipNo?.GetRealValue();
      Animal.IdKind = SelectedKind.Id;

      Animal.Sex = SelectedSex;

      Animal.Name = Name;

      Animal.DateOfBirth = DateOfBirth;

      // One Number instance serves both the notification and the text of RegDescription.
      var number = new Core.Services.Model.Number(Number, NumberPrefix);

      var notification = new Notification
      {
        Date = Date,
        Number = number,
        Schema = SelectedSchema,
        Customer = CustomerData.Customer,
        Description = OtherData.AdditionalInfo,
        RegDescription = string.Format("Zgłosz. zag. - {0}", number),
        IdNotificationType = SelectedSchema.NotificationType,
        IdUser1 = IdUser1,
        Animal = Animal
      };
      notification.SetIdentityData();

      // Generate fills this list from the checked templates. When no template is checked it stays
      // empty and is still passed to SaveEvent.
      var documents = new List<CoreConfig.Document>();

      var checkedTemplates = SelectedSchema.Templates.Where(x => x.IsChecked).ToList();
      if (checkedTemplates.Count > 0)
      {
        // Runs after the notification is fully built, because its printout codes are read from it
        // as well as from the animal card.
        ReportViewer.DoPrintout(viewer => viewer
          .AddPlainCodes(new AnimalNCodes().GetItemCodes(new NotificationCard(Animal)))
          .AddPlainCodes(new NotificationCodes().GetItemCodes(notification))
          .Generate(checkedTemplates, documents)
        );
      }

      // AnimalPicture is null if the picture was never added or deleted; otherwise it carries the
      // chosen data, or null Data after a deletion.
      _eventsService.SaveEvent(notification, documents, OtherData.Schedule, AnimalPicture, null);

      return base.OnSaving();
    }

    public bool Show(int customerId)
    {
      // Preselects the customer before the wizard opens and returns the base Show result.
      CustomerData.SetCustomer(customerId);	
      return base.Show();
    }

    public bool DisableNumberAndDate { get; set; }

    #region Basic Data

    private DateTime _date;
    public DateTime Date
    {
      get { return _date; }
      set
      {
        // Each date change re-fetches the next number for the new date through SetSchema,
        // overwriting any number typed by hand.
        SetProperty(ref _date, value, () => Date);
        SetSchema();
      }
    }

    private string _numberPrefix;
    public string NumberPrefix
    {
      get { return _numberPrefix; }
      set { SetProperty(ref _numberPrefix, value, () => NumberPrefix); }
    }

    private string _number;
    public string Number
    {
      get { return _number; }
      set { SetProperty(ref _number, value, () => Number); }
    }

    private string _chipNo;
    public string ChipNo
    {
      get { return _chipNo; }
      set { SetProperty(ref _chipNo, value, () => ChipNo); }
    }

    private string _name;
    public string Name
    {
      get { return _name; }
      set { SetProperty(ref _name, value, () => Name); }
    }

    private DateTime? _dateOfBirth;
    public DateTime? DateOfBirth
    {
      get { return _dateOfBirth; }
      set { SetProperty(ref _dateOfBirth, value, () => DateOfBirth); }
    }

    private Kind _selectedKind;
    public Kind SelectedKind
    {
      get { return _selectedKind; }
      set
      {
        SetProperty(ref _selectedKind, value, () => SelectedKind);
        // Races and the races command's can-execute depend on SelectedKind, so both have to be
        // re-queried whenever the kind changes.
        OnPropertyChanged(() => Races);
        DefineRacesCommand.RaiseCanExecuteCommand();
        OnPropertyChanged(() => DefineRacesCommand);
      }
    }

    private int _selectedSex;
    public int SelectedSex
    {
      get { return _selectedSex; }
      set { SetProperty(ref _selectedSex, value, () => SelectedSex); }
    }

    public int IdAnimal { get; set; }

    public Animal Animal { get; set; }
    #endregion

    #region Schemes
    private IList<NotificationScheme> _schemes;
    public IList<NotificationScheme> Schemes
    {
      get { return _schemes; }
      set { SetProperty(ref _schemes, value, () => Schemes); }
    }

    private NotificationScheme _selectedSchema;
    public NotificationScheme SelectedSchema
    {
      get { return _selectedSchema; }
      set 
      { 
        // Like Date, a scheme change resets the prefix and replaces Number with the scheme's next
        // number.
        SetProperty(ref _selectedSchema, value, () => SelectedSchema);
        SetSchema();
      }
    }
    #endregion

    public CustomerDataViewModel CustomerData { get; set; }

    public OtherDataViewModel OtherData { get; set; }

    private AnimalPicture AnimalPicture { get; set; }

    #region Image Support

    private BitmapSource _image;
    public BitmapSource Image
    {
      get { return _image; }
      set
      {
        // ImageExists and both picture commands derive from Image, so they are re-notified on
        // every change.
        SetProperty(ref _image, value, () => Image);
        OnPropertyChanged(() => ImageExists);
        DeletePictureCommand.RaiseCanExecuteCommand();
        AddPictureCommand.RaiseCanExecuteCommand();
      }
    }
    public bool ImageExists { get { return Image != null; } }

    public DelegateCommand AddPictureCommand { get; set; }
    private void OnAddPicture()
    {
      // A null result leaves the current image and picture data untouched.
      var image = PicturesHelper.GetPicture(View);
      if (image != null)
      {
        Image = image.Image;
        if (AnimalPicture == null)
          AnimalPicture = new AnimalPicture();
        AnimalPicture.Data = image.Data;
      }
    }

    public DelegateCommand DeletePictureCommand { get; set; }
    private void OnDeletePicture()
    {
      // An AnimalPicture with null Data is kept instead of a null AnimalPicture, so SaveEvent
      // receives an explicit removal rather than the untouched case.
      Image = null;
      if (AnimalPicture == null)
        AnimalPicture = new AnimalPicture();
      AnimalPicture.Data = null;
    }
    #endregion

    #region Lists
    public IList<Kind> Kinds
    {
      // These lists read through Global's cache; the Define commands reset that cache and raise
      // change notifications so the bindings read them again.
      get { return Global.Kinds; }
    }

    public IList<Race> Races
    {
      // Null until a kind is chosen; the SelectedKind setter raises the change notification.
      get { return (SelectedKind != null) ? SelectedKind.Races : null; }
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
    #endregion

    #region Defines

    private int? _idUser1;
    public int? IdUser1
    {
      get { return _idUser1; }
      set { SetProperty(ref _idUser1, value, () => IdUser1); }
    }

    public DelegateCommand DefineColoursCommand { get; set; }
    private void OnDefineColours()
    {
      // The dictionary editor gets three delegates: load the current items, ask whether an item
      // may be deleted, and save the edited list under the current user's name. The cache is reset
      // and the list re-notified only when Show returns true; sizes, kinds, communes and regions
      // follow the same pattern.
      var model = new DictionaryUpdateViewModel<Colour>("Definiuj słownik umaszczenia zwierząt", "Pozycje słownika umaszczenia",
        () => _configService.GetColours(Global.CompanyId),
        item => _configService.CanDeleteColour(Global.CompanyId, item.Id),
        items => _configService.UpdateColours(Global.CompanyId, PrincipalHelper.Identity.Name, items));
      if (model.Show())
      {
        Global.ResetColours();
        OnPropertyChanged(() => Colours);
      }
    }

    public DelegateCommand DefineSizesCommand { get; set; }
    private void OnDefineSizes()
    {
      var model = new DictionaryUpdateViewModel<Size>("Definiuj słownik rozmiarów zwierząt", "Pozycje słownika rozmiarów",
        () => _configService.GetSizes(Global.CompanyId),
        item => _configService.CanDeleteSize(Global.CompanyId, item.Id),
        items => _configService.UpdateSizes(Global.CompanyId, PrincipalHelper.Identity.Name, items));
      if (model.Show())
      {
        Global.ResetSizes();
        OnPropertyChanged(() => Sizes);
      }
    }

    public DelegateCommand DefineKindsCommand { get; set; }
    private void OnDefineKinds()
    {
      var model = new DictionaryUpdateViewModel<Kind>("Definiuj słownik gatunków", "Pozycje słownika gatunków",
        () => _configService.GetKinds(Global.CompanyId),
        item => _configService.CanDeleteKind(Global.CompanyId, item.Id),
        items => _configService.UpdateKinds(Global.CompanyId, PrincipalHelper.Identity.Name, items));
      if (model.Show())
      {
        Global.ResetKinds();
        OnPropertyChanged(() => Kinds);
      }
    }

    public DelegateCommand DefineRacesCommand { get; set; }
    private void OnDefineRaces()
    {
      // Races are edited on SelectedKind itself. The save delegate replaces its Races with the
      // edited items, points each back to the kind and saves the whole kind through UpdateKind.
      var model = new DictionaryUpdateViewModel<Race>("Definiuj słownik ras", string.Concat("Gatunek: ", SelectedKind.Description, " - pozycje słownika ras"),
        () => SelectedKind.Races,
        item => _configService.CanDeleteRace(Global.CompanyId, item.Id),
        items => 
        { 
          SelectedKind.Races.Clear(); 
          foreach (var item in items)
          { 
            item.Kind = SelectedKind; 
            SelectedKind.Races.Add(item);
          }
          _configService.UpdateKind(Global.CompanyId, PrincipalHelper.Identity.Name, SelectedKind);
        });
      if (model.Show())
      {
        // ResetKinds replaces the Kind objects, so the id is kept and the matching new instance is
        // re-selected. If none matches, SelectedKind becomes null.
        var selectedKindId = SelectedKind.Id;
        Global.ResetKinds();
        OnPropertyChanged(() => Kinds);
        OnPropertyChanged(() => Races);
        SelectedKind = Kinds.FirstOrDefault(x => x.Id == selectedKindId);
      }
    }

    public DelegateCommand DefineCommunesCommand { get; set; }
    private void OnDefineCommunes()
    {
      var model = new CommuneUpdateViewModel(
        () => _configService.GetCommunes(Global.CompanyId),
        item => _configService.CanDeleteCommune(Global.CompanyId, item.Id),
        items => _configService.UpdateCommunes(Global.CompanyId, PrincipalHelper.Identity.Name, items));
      if (model.Show())
      {
        Global.ResetCommunes();
        OnPropertyChanged(() => Communes);
      }
    }

    public DelegateCommand DefineRegionsCommand { get; set; }
    private void OnDefineRegions()
    {
      var model = new DictionaryUpdateViewModel<Region>("Definiuj słownik regionów", "Pozycje słownika regionów",
        () => _configService.GetRegions(Global.CompanyId),
        item => _configService.CanDeleteRegion(Global.CompanyId, item.Id),
        items => _configService.UpdateRegions(Global.CompanyId, PrincipalHelper.Identity.Name, items));
      if (model.Show())
      {
        Global.ResetRegions();
        OnPropertyChanged(() => Regions);
      }
    }
    #endregion

    public IList<ContextMenuButonItem> SetDateOfBirthCommands
    {
      get
      {
        // Birth dates count back whole months from today; "1,5 roku" passes 18, giving today minus
        // 18 months. AddMonths clamps the day when the target month is shorter, so day 31 falling
        // into a 30-day month becomes day 30.
        Action<int> setDate = x => DateOfBirth = DateTime.Today.AddMonths(-x);
        // A new list with new closures is built on every read of this property.
        return new List<ContextMenuButonItem>()
        {
          new ContextMenuButonItem("Nieznana", () => DateOfBirth = null),
          new ContextMenuButonItem("Poniżej roku... ", null, false,
            new List<ContextMenuButonItem>()
            {
              new ContextMenuButonItem("1 miesiąc", () => setDate(1)),
              new ContextMenuButonItem("2 miesiące", () => setDate(2)),
              new ContextMenuButonItem("3 miesiące", () => setDate(3)),
              new ContextMenuButonItem("4 miesiące", () => setDate(4)),
              new ContextMenuButonItem("5 miesiący", () => setDate(5)),
              new ContextMenuButonItem("6 miesiący", () => setDate(6)),
              new ContextMenuButonItem("7 miesiący", () => setDate(7)),
              new ContextMenuButonItem("8 miesiący", () => setDate(8)),
              new ContextMenuButonItem("9 miesiący", () => setDate(9)),
              new ContextMenuButonItem("10 miesiący", () => setDate(10)),
              new ContextMenuButonItem("11 miesiący", () => setDate(11)),
            }),
          new ContextMenuButonItem("1 rok", () => setDate(12)),
          new ContextMenuButonItem("1,5 roku", () => setDate(18)),
          new ContextMenuButonItem("2 lata", () => setDate(24)),
          new ContextMenuButonItem("2,5 roku", () => setDate(30)),
          new ContextMenuButonItem("3 lata", () => setDate(36)),
          new ContextMenuButonItem("4 lata", () => setDate(48)),
          new ContextMenuButonItem("5 lat", () => setDate(60)),
          new ContextMenuButonItem("6 lat", () => setDate(72)),
          new ContextMenuButonItem("7 lat", () => setDate(84)),
          new ContextMenuButonItem("8 lat", () => setDate(96)),
          new ContextMenuButonItem("9 lat", () => setDate(108)),
          new ContextMenuButonItem("10 lat", () => setDate(120)),
        };
      }
    }

    /// <summary>
    /// With a scheme, takes its prefix and asks the events service for the next number for Date and
    /// the scheme's number type; without one, clears both.
    /// </summary>
    private void SetSchema()
    {
      if (SelectedSchema != null)
      {
        NumberPrefix = SelectedSchema.NumberPrefix;
        Number = _eventsService.GetNextNotificationNumber(Date, SelectedSchema.NumberType, NumberPrefix, Global.CompanyId).ToShortString();
      }
      else
      {
        NumberPrefix = "";
        Number = "";
      }
    }

    /// <summary>
    /// Valid means exactly 15 characters remain after trimming; for example "123456789012345__"
    /// trims to 15 characters and passes.
    /// </summary>
    private bool IsValidChip(string value)
    {
      var ret = GetRealValue(value);
      return !string.IsNullOrWhiteSpace(ret) && ret.Length == 15;
    }

    private string GetRealValue(string value)
    {
      // Only leading and trailing '_', '-' and ' ' are removed; separators inside the value stay
      // and count toward the length.
      return !string.IsNullOrEmpty(value) ? value.Trim(new[] { '_', '-', ' ' }) : null;
    }

    /// <summary>
    /// Format rules come from the selected scheme's number type and minimum length, so this is only
    /// called once a scheme is selected.
    /// </summary>
    private bool IsInvalidNumber(String x) => !Core.Services.Model.Number.IsValidNumber(x, SelectedSchema.NumberType, SelectedSchema.NumberMinLength);
    /// <summary>
    /// Null, empty or separator-only input such as "___" leaves nothing after trimming and is not
    /// invalid, which keeps the chip optional; anything else must pass IsValidChip.
    /// </summary>
    private bool IsInvalidChip(string x) => !string.IsNullOrEmpty(GetRealValue(x)) && !IsValidChip(x);
  }
}
