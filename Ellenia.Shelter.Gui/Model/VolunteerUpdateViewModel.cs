/*
 * Dialog for creating or editing a volunteer, which is stored as a User. Show loads the user by
 * symbol, or creates a new active user of Type 1 with empty permissions, and then opens the
 * dialog. Validation requires a non-blank Name. On saving, Name is written to both Symbol and
 * Name, Points is set from the all-shelters choice, and the record is saved through UpdateUser,
 * which returns the id kept on the item.
 */
using System;
using Ellenia.Core.Gui.Converters;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Services.Model;
using Ellenia.Shelter.Gui.View;

namespace Ellenia.Shelter.Gui.Model
{
    class VolunteerUpdateViewModel : DialogModel<User>
    {
        private readonly IUserService _userService;

        public VolunteerUpdateViewModel()
            : base(new VolunteerUpdateView())
        {
            _userService = ServiceLocator.GetService<IUserService>();
        }

        /// <summary>
        /// A null or empty symbol means a new volunteer; any other value loads the existing user
        /// for editing.
        /// </summary>
        public bool Show(string userSymbol)
        {
            if (!String.IsNullOrEmpty(userSymbol))
            {
                Item = _userService.GetUser(userSymbol);
                Name = CharacterCasingConverter.ApplyCharacterCasing(Item.Name);
                // An empty or null Points value means the volunteer is not tied to one shelter, so
                // the all-shelters box starts checked.
                AllShelters = String.IsNullOrEmpty(Item.Points);
            }
            else
            {
                Item = new User
                {
                    IsActive = true,
                    Permissions = String.Empty,
                    Type = 1
                };
            }

            // Applied on both paths, so the item's Name has the same casing as the bound Name
            // field.
            Item.Name = CharacterCasingConverter.ApplyCharacterCasing(Item.Name);

            return Show();
        }

        #region Get/Set
        private string _name;

        public string Name
        {
            get { return _name; }
            set { SetProperty(ref _name, value, () => Name); }
        }
        public bool AllSheltersVisible
        {
            // Read from Global.HasManyShelters, so the all-shelters option is shown only when that
            // flag is set.
            get { return Global.HasManyShelters; }
        }

        private bool _allShelters;

        public bool AllShelters
        {
            get { return _allShelters; }
            set { SetProperty(ref _allShelters, value, () => AllShelters); }
        }
        #endregion

        #region Validation
        protected override bool OnValidate(int page)
        {
            Validate(() => Name, x => String.IsNullOrWhiteSpace(x), "Nazwa wolontariusza nie może być pusta");

            return base.OnValidate(page);
        }

        protected override bool OnSaving()
        {
            Item.Symbol = Name;
            Item.Name = Name;
            // Null Points means all shelters. Otherwise the value is the current company id
            // wrapped in semicolons, for example ";4;", the same form the notification filter uses
            // for preference ids.
            Item.Points = AllShelters ? null : String.Format(";{0};", PrincipalHelper.Identity.Company.Id);

            // The returned id is written back, so a newly created volunteer has its id after
            // saving.
            Item.Id = _userService.UpdateUser(Item, false, PrincipalHelper.Identity.Company.Id, PrincipalHelper.Identity.Name);

            return base.OnSaving();
        }
        #endregion
    }
}
