using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Services.Model;
using Ellenia.Core.Services.Model.Criteria;
using Ellenia.Shelter.Services.Model;
using Ellenia.Shelter.Services.Model.Events;
using Ellenia.Shelter.Gui.View.Animals;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Threading;
using System.Linq.Expressions;
using System.Windows;
using Ellenia.Core.Gui.Model;
using Ellenia.Shelter.Gui.Properties;
using Ellenia.Core.Gui.Helpers;
using Ellenia.Core.Gui.Extensions;
using Autofac;
using Ellenia.Shelter.Gui.Helpers;

namespace Ellenia.Shelter.Gui.Model.Animals
{
    /// <summary>
    /// Model dla okna dodania wpisu wychodu
    /// </summary>
    public class WalkGroupViewModel : DialogModel<Walk>
    {
        /// <summary>
        /// Serwis zdarzeń
        /// </summary>
        private IEventsService _eventsService;
        /// <summary>
        /// Kryteria zaznaczonych zwierząt
        /// </summary>
        private IList<ICriterion> _criterions;
        /// <summary>
        /// Rodzaj wyprowadzającego
        /// </summary>
        private int _userType;
        /// <summary>
        /// Wprowadzony wolontariusz
        /// </summary>
        private string _selectedUser;

        /// <summary>
        /// Konstruktor domyślny
        /// </summary>
        public WalkGroupViewModel() : base(new WalkGroupView())
        {
            //Pobranie dostępu do serwisów beckendowych
            this._eventsService = ServiceLocator.GetService<IEventsService>();

            // Users without role "610" get the number and date fields disabled; the check reads
            // the thread principal once, when the dialog is built.
            this.DisableNumberAndDate = !Thread.CurrentPrincipal.IsInRole("610");

            // The parameterless overload passes null, so the add dialog opens with an empty name.
            this.AddVolunteerCommand = new DelegateCommand(this.OnAddVolunteer);
        }

        /// <summary>
        /// Walidacja po każdej stronie użytkownika
        /// </summary>
        /// <returns></returns>
        protected override bool OnValidate(int page)
        {
            // Data mniejsza niż dzień dzisiejszy
            base.Validate<DateTime>(() => this.Date, x => x > DateTime.Today, "Nie można wprowadzić operacji z przyszłą datą");
            // Walidacja wyprowadzającego
            base.Validate<int>(() => this.IdUser1, x => x == 0 && (this.UserType == 0 || string.IsNullOrEmpty(this.SelectedUser)), "Wybierz osobę wyprowadzającą");
            // Walidacja wybranego wolontariusza
            if (this.UserType == 1 && !string.IsNullOrEmpty(this.SelectedUser))
            {
                // A typed volunteer name is matched exactly against Symbol; no match leaves
                // IdUser1 at 0, which triggers the add prompt below.
                this.IdUser1 = this.Volunteers.FirstOrDefault(x => x.Symbol == this.SelectedUser)?.Id ?? 0;
                // Still 0 here means the typed text is not in the dictionary; declining the prompt,
                // or cancelling the add dialog, records a validation error on SelectedUser.
                if (this.IdUser1 == 0)
                {
                    // jeżeli nie został wybrany to można dodać nowego wolontariusza
                    if (!Core.Gui.Model.Base.MessageBox.ShowQuestion("Wprowadzony wolontariusz nie istnieje w słowniku.\nCzy chcesz go dodać do słownika?"))
                        base.Validate<string>(() => this.SelectedUser, x => true, "Wprowadzony wolontariusz nie istnieje w słowniku");
                    else
                    {
                        // On success the new volunteer's Id is written into IdUser1, so the
                        // earlier IdUser1 check may already have failed on this pass.
                        this.OnAddVolunteer(this.SelectedUser);
                        base.Validate<string>(() => this.SelectedUser, x => this.IdUser1 == 0, "Wprowadzony wolontariusz nie istnieje w słowniku");
                    }
                }
            }
            // Base validation runs after every custom check, so the errors recorded above are
            // included in its result.
            return base.OnValidate(page);
        }

        /// <summary>
        /// Przy zapisywaniu zapisanie wpisu wyprowadzenia
        /// </summary>
        /// <returns></returns>
        protected override bool OnSaving()
        {
            // Identity data is stamped on the item before saving, so the stored walk carries it.
            this.Item.SetIdentityData();
            // One walk item is saved for every animal matched by the criteria passed to Show.
            this._eventsService.SaveGroupWalks(this._criterions, this.Item);
            return base.OnSaving();
        }

        /// <summary>
        /// Wyświetlenie okna dodania nowego wpisu
        /// </summary>
        /// <param name="criterions"></param>
        /// <returns></returns>
        public bool Show(IList<ICriterion> criterions)
        {
            this._criterions = criterions;
            // Each Show starts a fresh walk of type 2 dated today, so nothing from a previous call
            // carries over.
            this.Item = new Walk { Type = 2, Date = DateTime.Today };
            return base.Show();
        }

        /// <summary>
        /// Słownik z typami wyprowadzeń
        /// </summary>
        public IDictionary<int, string> WalkTypes
        {
            get { return Global.WalksTypes; }
        }
        /// <summary>
        /// Lista użytkowników
        /// </summary>
        public IList<User> Users
        {
            get { return Global.Users; }
        }

        /// <summary>
        /// Lista o wolontariuszach
        /// </summary>
        public IList<User> Volunteers
        {
            get { return Global.Volunteers; }
        }

        /// <summary>
        /// Słownik z rodzajami wyprowadzających
        /// </summary>
        public IDictionary<int, string> UserTypes
        {
            get
            {
                // Keys match UserType: 0 is an employee chosen by Id, 1 is a volunteer typed as
                // text.
                return new Dictionary<int, string>() { { 0, "Pracownik" }, { 1, "Wolontariusz" } };
            }
        }

        /// <summary>
        /// Rodzaj wyprowadzajacego
        /// </summary>
        public int UserType
        {
            get { return _userType; }
            set
            {
                this.SetProperty(ref _userType, value, () => this.UserType);
                // Switching the walker type clears the chosen person, so an employee Id never
                // stays attached to a volunteer entry.
                this.IdUser1 = 0;
            }
        }

        /// <summary>
        /// Id osoby wyprowadzającej
        /// </summary>
        public int IdUser1
        {
            get { return this.Item.IdUser1; }
            // Writes straight to the Item, so Item must be set (by Show) before binding reads or
            // writes this.
            set { this.Item.IdUser1 = value; OnPropertyChanged(() => this.IdUser1); }
        }

        /// <summary>
        /// Wolonariusz
        /// </summary>
        public string SelectedUser
        {
            get { return _selectedUser; }
            set
            {
                this.SetProperty(ref _selectedUser, value, () => this.SelectedUser);
            }
        }

        /// <summary>
        /// Data operacji
        /// </summary>
        public DateTime Date
        {
            get { return this.Item.Date; }
            set { this.Item.Date = value; OnPropertyChanged("Date"); }
        }

        /// <summary>
        /// Flaga czy użytkownik ma pełne prawa do edycji
        /// </summary>
        public bool DisableNumberAndDate { get; set; }

        /// <summary>
        /// Data dodania wpisu
        /// </summary>
        public DateTime Registered { get { return DateTime.Today; } }

        /// <summary>
        /// Wprowadzający
        /// </summary>
        public string RegisteredBy
        {
            // For an existing entry the stored author's name is shown; for a new one it is the
            // current identity. It is null if that user Id is not in Users.
            get { return this.Item.Id != 0 ? Users.FirstOrDefault(x => x.Id == this.Item.IdUser)?.Name : PrincipalHelper.Identity.Name; }
        }

        /// <summary>
        /// Komenda dodania wolontariusza
        /// </summary>
        public DelegateCommand AddVolunteerCommand { get; set; }

        /// <summary>
        /// Dodanie wolontariusza
        /// </summary>
        void OnAddVolunteer()
        {
            this.OnAddVolunteer(null);
        }

        /// <summary>
        /// Dodanie wolontariusza
        /// </summary>
        void OnAddVolunteer(string user)
        {
            var viewModel = new VolunteerUpdateViewModel();
            if (!String.IsNullOrEmpty(user))
                viewModel.Name = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(user);
            if (viewModel.Show(null))
            {
                // Reset volunteers list
                Global.ResetVolunteers();
                this.OnPropertyChanged(() => this.Volunteers);
                this.IdUser1 = viewModel.Item.Id;
            }
        }

    }
}
