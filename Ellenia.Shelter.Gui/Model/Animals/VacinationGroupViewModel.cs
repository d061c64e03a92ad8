/*
 * Backs a dialog that records one vaccination for a whole group of animals chosen by criteria.
 * Show stores the criteria and a new Vaccination dated today. OnInitialize then loads the
 * company's vaccination schemes and selects one, and each selection runs SetSchema to fill the
 * number prefix, the next number and the vaccines the scheme allows. OnValidate checks the date,
 * schema, number format and number uniqueness, offering the next number on a clash. OnSaving
 * copies the chosen values into Item and hands it, with the criteria, to SaveGroupVaccinations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Shelter.Services.Model.Events;
using System.Linq.Expressions;
using Ellenia.Shelter.Gui.View.Animals;
using Ellenia.Core.Services.Model.Criteria;
using Ellenia.Core.Services.Model;
using Ellenia.Shelter.Services.Model.Config;
using Ellenia.Shelter.Services.Model;

namespace Ellenia.Shelter.Gui.Model.Animals
{
    public class VacinationGroupViewModel : DialogModel<Vaccination>
    {
        private IConfigurationService _configService;
        private IEventsService _eventsService;

        public VacinationGroupViewModel()
            : base(new VacinationGroupView())
        {
            _configService = ServiceLocator.GetService<IConfigurationService>();
            _eventsService = ServiceLocator.GetService<IEventsService>();

            DisableNumberAndDate = !System.Threading.Thread.CurrentPrincipal.IsInRole("610");
        }

        protected override void OnInitialize()
        {
            Schemes = _configService.GetVaccinationSchemes(Global.CompanyId);

            // An existing record keeps its stored scheme, matched by Id. A new one takes the
            // default scheme, else the first, and gets null when no schemes exist, which SetSchema
            // turns into empty number fields.
            SelectedSchema = Item.Id != 0 ? Schemes.FirstOrDefault(x => x.Id == Item.Schema.Id) :
                                Schemes.FirstOrDefault(x => x.IsDefault) ?? Schemes.FirstOrDefault();

            base.OnInitialize();
        }

        protected override bool OnValidate(int page)
        {
            Validate(() => Date, x => x > DateTime.Today, "Nie można wprowadzić operacji z przyszłą datą");

            // The uniqueness lookup runs last in the chain, behind the schema and format checks,
            // and checks the number together with the current prefix.
            if (Validate(() => SelectedSchema, x => x == null, "Wybierz schemat szczepienia") &&
                Validate(() => Number, x => !Core.Services.Model.Number.IsValidNumber(x, SelectedSchema.NumberType, SelectedSchema.NumberMinLength), "Nieprawidłowy format numeru") &&
                _eventsService.Exist(new Number(Number, NumberPrefix), Global.CompanyId)
                )
            {
                if (MessageBox.ShowQuestion("Operacja o podanym numerze już istnieje.\nCzy zmienić numer na kolejny?"))
                {
                    // Accepting replaces the number with the next one from the service for the
                    // same date, number type and prefix.
                    Number = _eventsService.GetNextVaccinationNumber(Date, SelectedSchema.NumberType, NumberPrefix, Global.CompanyId).ToShortString();
                }
                else
                {
                    // Declining forces an error on Number, since this lambda always reports
                    // failure.
                    Validate(() => Number, x => true, "Operacja o podanym numerze już istnieje");
                }
            }

            Validate(() => Vaccine, x => x == null, "Wybierz rodzaj szczepionki");

            return base.OnValidate(page);
        }

        protected override bool OnCanceling()
        {
            // Only an unsaved registration asks for confirmation before cancelling; an existing
            // one goes straight to the base check.
            return (Item.Id != 0 || MessageBox.ShowQuestion("Czy na pewno chcesz zrezygnować z rejestracji zbiorczej operacji szczepienia?")) && base.OnCanceling();
        }

        protected override bool OnSaving()
        {
            // The selected scheme and the number with its prefix live only in this view model
            // until they are copied into Item here.
            Item.Schema = SelectedSchema;

            Item.ValidDate = ValidDate;
            Item.SerieAndNumber = SerieAndNumber;
            // Vaccine is non-null here because validation requires it.
            Item.IdVaccine = Vaccine.Id;

            Item.SetIdentityData();
            Item.Number = new Number(Number, NumberPrefix);

            _eventsService.SaveGroupVaccinations(_criterions, Item);

            return base.OnSaving();
        }

        IList<ICriterion> _criterions;

        public bool Show(IList<ICriterion> criterions)
        {
            _criterions = criterions;
            Item = new Vaccination() { Date = DateTime.Today };

            return Show();
        }

        #region Properties

        string _numberPrefix;
        public string NumberPrefix
        {
            get { return _numberPrefix; }
            set { SetProperty(ref _numberPrefix, value, () => NumberPrefix); }
        }

        string _number;
        public string Number
        {
            get { return _number; }
            set { SetProperty(ref _number, value, () => Number); }
        }

        IList<VaccinationScheme> _schemes;
        public IList<VaccinationScheme> Schemes
        {
            get { return _schemes; }
            set { SetProperty(ref _schemes, value, () => Schemes); }
        }

        VaccinationScheme _selectedSchema;
        public VaccinationScheme SelectedSchema
        {
            get { return _selectedSchema; }
            set { SetProperty(ref _selectedSchema, value, () => SelectedSchema); SetSchema(); }
        }

        IList<Vaccine> _vaccines;
        public IList<Vaccine> Vaccines
        {
            get { return _vaccines; }
            set { SetProperty(ref _vaccines, value, () => Vaccines); }
        }

        public Vaccine Vaccine
        {
            get
            {
                var vaccines = Vaccines;
                // The vaccine is looked up in the current scheme's list. After switching to a
                // scheme that does not offer the stored IdVaccine, this returns null and
                // validation asks for a vaccine again.
                return vaccines == null ? null : vaccines.FirstOrDefault(x => x.Id == Item.IdVaccine);
            }
            set
            {
                Item.IdVaccine = value == null ? 0 : value.Id;
                // Picking a vaccine also fills the validity date from that vaccine, counted from
                // the current Date; clearing the vaccine clears the date.
                ValidDate = value == null ? (DateTime?)null : value.GetValidity(Date);
            }
        }

        public DateTime? ValidDate
        {
            get { return Item.ValidDate; }
            set
            {
                Item.ValidDate = value;
                OnPropertyChanged(() => ValidDate);
            }
        }

        public string SerieAndNumber
        {
            get { return Item.SerieAndNumber; }
            set
            {
                Item.SerieAndNumber = value;
                OnPropertyChanged(() => SerieAndNumber);
            }
        }

        public IList<User> Users
        {
            get { return Global.Users; }
        }

        public int? IdUser1
        {
            get { return Item.IdUser1; }
            set
            {
                Item.IdUser1 = value;
                OnPropertyChanged(() => IdUser1);
            }
        }

        string _selectedUser;
        public string SelectedUser
        {
            get { return _selectedUser; }
            set { SetProperty(ref _selectedUser, value, () => SelectedUser); }
        }

        public DateTime Date
        {
            get { return Item.Date; }
            set
            {
                Item.Date = value;
                OnPropertyChanged("Date");
            }
        }

        public bool DisableNumberAndDate { get; set; }

        public DateTime Registered
        {
            get
            {
                return DateTime.Today;
            }
        }

        public string RegisteredBy
        {
            get
            {
                if (Item.Id != 0)
                {
                    User user = Users.FirstOrDefault(x => x.Id == Item.IdUser);
                    return user?.Name;
                }

                return PrincipalHelper.Identity.Name;
            }
        }

        #endregion Properties

        void SetSchema()
        {
            if (SelectedSchema != null)
            {
                NumberPrefix = SelectedSchema.NumberPrefix;
                // A new number is drawn each time the scheme changes, using the current Date and
                // the scheme's prefix and number type.
                Number = _eventsService.GetNextVaccinationNumber(Date, SelectedSchema.NumberType, NumberPrefix, Global.CompanyId).ToShortString();

                // The scheme lists allowed vaccine ids as a semicolon-separated string. For
                // example, "3;7" keeps vaccines with Id 3 and 7, and a null string keeps none
                // because the null-conditional Contains never equals true.
                var vaccinesFormScheme = SelectedSchema.Vaccines?.Split(';');

                Vaccines = Global.Vaccines.Where(x => vaccinesFormScheme?.Contains($"{x.Id}") == true).ToList();
            }
            else
            {
                // Without a scheme, the number and vaccine choices are emptied.
                NumberPrefix = "";
                Number = "";
                Vaccines = null;
            }
        }
    }
}
