/*
 * A dialog that registers one cure operation for a group of animals chosen by criteria.
 * Show(criterions) keeps the criteria and creates a new Cure dated today as the edited Item.
 * OnInitialize loads cure schemes and selects one, and each scheme choice refills the number
 * prefix and the next cure number. OnValidate checks the date, scheme, number format and number
 * uniqueness, and OnSaving completes the Item and passes it with the stored criteria to
 * SaveGroupCures.
 */
namespace Ellenia.Shelter.Gui.Model.Animals
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Ellenia.Core.Gui.Model.Base;
    using Ellenia.Core.Services.Model;
    using Ellenia.Core.Services.Model.Criteria;
    using Ellenia.Shelter.Gui.View.Animals;
    using Ellenia.Shelter.Services.Model;
    using Ellenia.Shelter.Services.Model.Config;
    using Ellenia.Shelter.Services.Model.Events;

    public class CureGroupViewModel : DialogModel<Cure>
    {
        private IConfigurationService _configService;
        private IEventsService _eventsService;
        private IList<ICriterion> _criterions;
        private string _numberPrefix;
        private string _number;
        private IList<CureScheme> _schemes;
        private CureScheme _selectedSchema;
        private string _selectedUser;

        public CureGroupViewModel()
            : base(new CureGroupView())
        {
            _configService = ServiceLocator.GetService<IConfigurationService>();
            _eventsService = ServiceLocator.GetService<IEventsService>();
            // The number and date fields are disabled unless the current principal is in role
            // "610".
            DisableNumberAndDate = !System.Threading.Thread.CurrentPrincipal.IsInRole("610");
        }

        protected override void OnInitialize()
        {
            Schemes = _configService.GetCureSchemes(Global.CompanyId);
            // An Item with a non-zero Id keeps its own scheme, looked up by id. Otherwise the
            // default scheme is chosen, then the first, then null. Assigning runs SetSchema.
            SelectedSchema = Item.Id != 0 ? Schemes.FirstOrDefault(x => x.Id == Item.Schema.Id) : Schemes.FirstOrDefault(x => x.IsDefault) ?? Schemes.FirstOrDefault();
            base.OnInitialize();
        }

        protected override bool OnValidate(int page)
        {
            Validate(() => Date, x => x > DateTime.Today, "Nie można wprowadzić operacji z przyszłą datą");
            // Nested checks continue only when the previous Validate returned true, so the number
            // checks always have a scheme.
            if (Validate(() => SelectedSchema, x => x == null, "Wybierz schemat leczenia"))
                if (Validate(() => Number, x => !Core.Services.Model.Number.IsValidNumber(x, SelectedSchema.NumberType, SelectedSchema.NumberMinLength), "Nieprawidłowy format numeru"))
                    if (_eventsService.Exist(new Number(Number, NumberPrefix), Global.CompanyId))
                    {
                        // Declining marks Number as invalid, while accepting takes the next cure
                        // number for the same date, type and prefix.
                        if (!MessageBox.ShowQuestion("Operacja o podanym numerze już istnieje.\nCzy zmienić numer na kolejny?", false))
                            Validate(() => Number, x => true, "Operacja o podanym numerze już istnieje");
                        else
                            Number = _eventsService.GetNextCureNumber(Date, SelectedSchema.NumberType, NumberPrefix, Global.CompanyId).ToShortString();
                    }

            return base.OnValidate(page);
        }

        protected override bool OnCanceling()
        {
            // For an Item with a non-zero Id, cancelling skips the confirmation question.
            return (Item.Id != 0 || MessageBox.ShowQuestion("Czy na pewno chcesz zrezygnować z rejestracji zbiorczej operacji leczenia/zabiegu?", false)) && base.OnCanceling();
        }

        protected override bool OnSaving()
        {
            // The Item is completed from the scheme and the entered number before the group save,
            // which applies it to the animals matched by _criterions.
            Item.Schema = SelectedSchema;
            Item.CureType = SelectedSchema.CureType;
            Item.SetIdentityData();
            Item.Number = new Number(Number, NumberPrefix);

            _eventsService.SaveGroupCures(_criterions, Item);

            return base.OnSaving();
        }

        public bool Show(IList<ICriterion> criterions)
        {
            // The criteria are kept only until OnSaving uses them.
            _criterions = criterions;
            Item = new Cure { Date = DateTime.Today };
            return Show();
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

        public IList<CureScheme> Schemes
        {
            get { return _schemes; }
            set { SetProperty(ref _schemes, value, () => Schemes); }
        }

        public CureScheme SelectedSchema
        {
            get { return _selectedSchema; }
            set
            {
                SetProperty(ref _selectedSchema, value, () => SelectedSchema);
                SetSchema();
            }
        }

        public IList<User> Users
        {
            get { return Global.Users; }
        }

        /// <summary>
        /// This writes straight through to Item rather than to a field, so the user choice is
        /// already on the Item when it is saved.
        /// </summary>
        public int? IdUser1
        {
            get { return Item.IdUser1; }
            set
            {
                Item.IdUser1 = value;
                OnPropertyChanged(() => IdUser1);
            }
        }

        public string SelectedUser
        {
            get { return _selectedUser; }
            set { SetProperty(ref _selectedUser, value, () => SelectedUser); }
        }

        /// <summary>
        /// Date also lives on Item, which is why SetSchema numbering and the future-date check read
        /// Item.Date.
        /// </summary>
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

        /// <summary>
        /// This returns the current date on each read, not a stored registration date.
        /// </summary>
        public DateTime Registered
        {
            get { return DateTime.Today; }
        }

        public string RegisteredBy
        {
            get
            {
                // An Item with a non-zero Id shows the name of its recorded user, or null when no
                // global user matches. Otherwise the current identity name is shown.
                if (Item.Id != 0)
                {
                    User user = Users.FirstOrDefault(x => x.Id == Item.IdUser);
                    return user?.Name;
                }
                return PrincipalHelper.Identity.Name;
            }
        }

        /// <summary>
        /// The number is computed from the Date at the moment of the scheme choice. With no scheme,
        /// the prefix and number are cleared.
        /// </summary>
        private void SetSchema()
        {
            if (SelectedSchema != null)
            {
                NumberPrefix = SelectedSchema.NumberPrefix;
                Number = _eventsService.GetNextCureNumber(Date, SelectedSchema.NumberType, NumberPrefix, Global.CompanyId).ToShortString();
            }
            else
            {
                NumberPrefix = "";
                Number = "";
            }
        }
    }
}
