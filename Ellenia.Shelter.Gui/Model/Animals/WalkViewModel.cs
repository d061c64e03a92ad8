/*
 * Records a walk event for an animal in a dialog. The walker is either a user picked from Users
 * (type 0) or a volunteer (type 1). A volunteer can be typed as free text in SelectedUser.
 * Validation resolves that text to an id by Symbol and, when no volunteer matches, can open the
 * add-volunteer dialog, which refreshes the shared Global volunteer list and fills IdUser1. Saving
 * sets identity data and passes Item to SaveEvent.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Services.Model;
using Ellenia.Shelter.Gui.View.Animals;
using Ellenia.Shelter.Services.Model;
using Ellenia.Shelter.Services.Model.Events;

namespace Ellenia.Shelter.Gui.Model.Animals
{
    public class WalkViewModel : DialogModel<Walk>
    {
        private IEventsService _eventsService;

        private int _userType;
        private string _selectedUser;

        public WalkViewModel()
            : base(new WalkView())
        {
            _eventsService = ServiceLocator.GetService<IEventsService>();

            AddVolunteerCommand = new DelegateCommand(OnAddVolunteer);
            DisableNumberAndDate = !Thread.CurrentPrincipal.IsInRole("610");
        }

        #region Validation

        protected override bool OnValidate(int page)
        {
            Validate(() => Date, x => x > DateTime.Today, "Nie można wprowadzić operacji z przyszłą datą");

            // This runs before the volunteer lookup below. So typed volunteer text with IdUser1
            // still 0 passes here and is checked afterwards.
            Validate(() => IdUser1, x => x == 0 && (UserType == 0 || string.IsNullOrEmpty(SelectedUser)),
                "Wybierz osobę wyprowadzającą");

            if (UserType == 1 && !string.IsNullOrEmpty(SelectedUser))
            {
                // The typed text must match a Symbol exactly; no match gives 0.
                IdUser1 = Volunteers.FirstOrDefault(x => x.Symbol == SelectedUser)?.Id ?? 0;
                if (IdUser1 == 0)
                {
                    // If the user agrees, the unknown name goes to the add-volunteer dialog. When
                    // that dialog is saved, IdUser1 gets the new id. When the user declines or the
                    // dialog is cancelled, IdUser1 stays 0 and the name is marked as unknown.
                    if (MessageBox.ShowQuestion("Wprowadzony wolontariusz nie istnieje w słowniku.\nCzy chcesz go dodać do słownika?", false))
                        OnAddVolunteer(SelectedUser);
                    Validate(() => SelectedUser, x => IdUser1 == 0, "Wprowadzony wolontariusz nie istnieje w słowniku");
                }
            }

            return base.OnValidate(page);
        }
        #endregion

        #region Saving
        
        protected override bool OnSaving()
        {
            // Every save goes through SaveEvent, whatever Item.Id holds.
            Item.SetIdentityData();
            _eventsService.SaveEvent(Item);
            return base.OnSaving();
        }
        #endregion

        #region Methods

        public bool Show(int idAnimal)
        {
            var animalData = _eventsService.GetAnimalData(idAnimal);

            // A new walk defaults to today and to walk type key 1 from WalkTypes.
            Item = new Walk
            {
                Date = DateTime.Today, 
                Type = 1, 
                Animal = animalData
            };

            return base.Show();
        }

        public bool Show(Walk item)
        {
            Item = item;
            // The value goes to the field rather than UserType, because the setter would clear
            // IdUser1. An id not found among Users is treated as a volunteer.
            _userType = Users.Any(x => x.Id == IdUser1) ? 0 : 1;
            return base.Show();
        }
        #endregion

        #region Properties

        public IDictionary<int, string> WalkTypes
        {
            get { return Global.WalksTypes; }
        }
        
        public IDictionary<int, string> UserTypes
        {
            get
            {
                // A new dictionary is built on each read. Keys 0 and 1 are the UserType values
                // that validation tests.
                return new Dictionary<int, string>
                {
                    {0, "Pracownik"},
                    {1, "Wolontariusz"}
                };
            }
        }

        public DateTime Date
        {
            get { return Item.Date; }
            set
            {
                Item.Date = value;
                OnPropertyChanged(() => Date);
            }
        }

        public int UserType
        {
            get { return _userType; }
            set
            {
                SetProperty(ref _userType, value, () => UserType);
                // Switching type clears the chosen id, so an id picked from one list is not kept
                // under the other type.
                IdUser1 = 0;
            }
        }
        
        public IList<User> Users
        {
            get { return Global.Users; }
        }

        public IList<User> Volunteers
        {
            get { return Global.Volunteers; }
        }

        public int IdUser1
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
            set
            {
                SetProperty(ref _selectedUser, value, () => SelectedUser);
            }
        }

        public bool DisableNumberAndDate { get; set; }

        public DateTime Registered
        {
            get { return DateTime.Today; }
        }

        public String RegisteredBy
        {
            get
            {
                // A stored walk shows the recording user's name, or null when no user in Users has
                // that id. A new walk shows the current identity.
                return Item.Id != 0
                    ? Users.FirstOrDefault(x => x.Id == Item.IdUser)?.Name
                    : PrincipalHelper.Identity.Name;
            }
        }

        public DelegateCommand AddVolunteerCommand { get; set; }

        #endregion

        #region Command

        /// <summary>
        /// The command entry point opens the dialog with no name filled in.
        /// </summary>
        private void OnAddVolunteer()
        {
            OnAddVolunteer(null);
        }

        private void OnAddVolunteer(string user)
        {
            var dlg = new VolunteerUpdateViewModel();

            // The typed name is title-cased before it fills the dialog, so "abc def" becomes "Abc
            // Def".
            if (!String.IsNullOrEmpty(user))
                dlg.Name = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(user);

            // Only a confirmed dialog reloads the volunteer cache, re-raises Volunteers and
            // selects the new volunteer. Cancelling leaves IdUser1 unchanged.
            if (dlg.Show(null))
            {
                Global.ResetVolunteers();
                OnPropertyChanged(() => Volunteers);
                IdUser1 = dlg.Item.Id;
            }
        }
        #endregion
    }
}
