/*
 * Backs the dialog for adding or editing one weighting of an animal, binding its fields straight
 * onto the Weighting held in Item. Show sets Item before the dialog opens: either a new weighting
 * for a loaded animal, dated today, or an existing one. OnValidate rejects a future date, a zero
 * weight and an unset measuring user before the base check. OnSaving then inserts or updates
 * through the events service, depending on whether Item already has an Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Shelter.Gui.View.Animals;
using Ellenia.Shelter.Services.Model;
using Ellenia.Shelter.Services.Model.Events;
using System.Linq.Expressions;
using Ellenia.Core.Services.Model;

namespace Ellenia.Shelter.Gui.Model.Animals
{
    public class AddWeightingViewModel : DialogModel<Weighting>
    {
        private IEventsService _eventsService;

        public AddWeightingViewModel()
            : base(new AddWeightingView())
        {
            _eventsService = ServiceLocator.GetService<IEventsService>();

            DisableNumberAndDate = !System.Threading.Thread.CurrentPrincipal.IsInRole("610");
        }

        protected override bool OnValidate(int page)
        {
            // Each lambda describes the failing case, and the message is attached to the named
            // property when it holds.
            Validate(() => Date, x => x > DateTime.Today, "Nie można wprowadzić operacji z przyszłą datą");
            Validate(() => Weight, x => x == Decimal.Zero, "Wybierz wagę zwierzęcia");
            Validate(() => IdUser1, x => x == 0, "Wybierz osobę która wykonała pomiar");


            return base.OnValidate(page);
        }

        protected override bool OnSaving()
        {
            // An Id of zero marks a weighting not yet stored, so it gets identity data and is
            // inserted; any other Id is updated in place.
            if (Item.Id == 0)
            {
                Item.SetIdentityData();

                _eventsService.SaveEvent(Item, null, null, null, null);
            }
            else
            {
                _eventsService.UpdateEvent(Item);
            }

            return base.OnSaving();
        }

        public bool Show(int idAnimal)
        {
            var animal = _eventsService.GetAnimalData(idAnimal);
            Item = new Weighting() { Animal = animal, Date = DateTime.Today };

            return base.Show();
        }

        public bool Show(Weighting item)
        {
            Item = item;
            return base.Show();
        }

        public decimal Weight
        {
            get { return Item.Weight; }
            set 
            {
                Item.Weight = value;
                OnPropertyChanged(() => Weight);
            }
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

        public decimal? PrevWeight
        {
            get
            {
                // Picks the latest weighting strictly before Item.Date, with ties broken by Id.
                // For example, with weightings on the 1st (Id 3) and the 5th (Ids 7 and 8),
                // Item.Date on the 6th gives Id 8, while the 5th itself gives Id 3. Without any
                // earlier weighting, the animal's own Weight is used.
                var prevWeighting = Item.Animal.Events.OfType<Weighting>().OrderBy(x => x.Date).ThenBy(x => x.Id).LastOrDefault(x => x.Date < Item.Date);

                if (prevWeighting == null)
                    return Item.Animal.Weight;

                return prevWeighting.Weight;
            }

        }

        public DateTime Date
        {
            get { return Item.Date; }
            set
            {
                Item.Date = value;
                OnPropertyChanged(() => Date);
                // PrevWeight depends on Date, so bindings are told to re-read it.
                OnPropertyChanged(() => PrevWeight);
            }
        }

        public IList<User> Users
        {
            get 
            { 
                return Global.Users; 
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
                // A stored record shows its registering user, or null when that Id is not in
                // Global.Users.
                if (Item.Id != 0)
                {
                    User user = Global.Users.FirstOrDefault(x => x.Id == Item.IdUser);
                    return user?.Name;
                }

                // For a new record the registering user is the current identity.
                return PrincipalHelper.Identity.Name;
            }
        }
    }
}
