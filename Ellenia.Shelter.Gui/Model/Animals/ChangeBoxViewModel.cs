/*
 * Edits a box-change event for one animal in a dialog. One Show overload builds a new event dated
 * today, using the animal's current box as its starting box; the other takes an existing event.
 * Both then call SetMarginDates, which finds the neighbouring box changes, and validation and
 * saving both rely on those neighbours. Saving inserts a new event or updates an existing one and
 * relinks the following move. The box list and the box-definition dialog read and reset the shared
 * Global box cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Services.Model;
using Ellenia.Shelter.Gui.Model.Config;
using Ellenia.Shelter.Gui.View.Animals;
using Ellenia.Shelter.Services.Model;
using Ellenia.Shelter.Services.Model.Config;
using Ellenia.Shelter.Services.Model.Events;

namespace Ellenia.Shelter.Gui.Model.Animals
{
    public class ChangeBoxViewModel : DialogModel<ChangeBox>
    {
        private IConfigurationService _configService;
        private IEventsService _eventsService;

        /// <summary>
        /// These are the box changes just before and just after the event date. Only SetMarginDates
        /// sets them, at Show time, and each is null when no move exists on that side.
        /// </summary>
        private ChangeBox _prev { get; set; }
        private ChangeBox _next { get; set; }

        public ChangeBoxViewModel()
            : base(new ChangeBoxView())
        {
            _configService = ServiceLocator.GetService<IConfigurationService>();
            _eventsService = ServiceLocator.GetService<IEventsService>();
            
            // The box-definition command is enabled only for role "611". Role "610" decides
            // whether number and date stay editable.
            Func<bool> canExecute = () => Thread.CurrentPrincipal.IsInRole("611");
            DefineBoxesCommand = new DelegateCommand(OnDefineBoxes, canExecute);
            DisableNumberAndDate = !Thread.CurrentPrincipal.IsInRole("610");
        }

        #region Validation

        protected override bool OnValidate(int page)
        {

            // Each lambda gives the failing case. With _prev on the 5th and _next on the 9th, only
            // the 6th to the 8th pass. A missing neighbour falls back to MinValue or MaxValue, so
            // that side has no limit.
            Validate(() => Date, x => x > DateTime.Today, "Nie można wprowadzić operacji z przyszłą datą");
            Validate(() => SelectedBox, x => x == null, "Wybierz numer boksu");
            Validate(() => Date, x => x <= (_prev?.Date ?? DateTime.MinValue), $"Data musi być większa od {_prev?.Date ?? DateTime.MinValue:d}");
            Validate(() => Date, x => x >= (_next?.Date ?? DateTime.MaxValue), $"Data musi być mniejsza od {_next?.Date ?? DateTime.MaxValue:d}");

            return base.OnValidate(page);
        }
        #endregion

        #region Saving
        
        protected override bool OnSaving()
        {
            if (Item.Id == 0)
            {
                Item.SetIdentityData();
                _eventsService.SaveEvent(Item);
            }
            else
            {
                _eventsService.UpdateEvent(Item);
                // This keeps the chain linked. When the box was changed, the next move's starting
                // box is set to this event's new box and saved as well.
                if (_next != null && _next.PrevBox.Id != Item.Box.Id)
                {
                    _next.PrevBox = Item.Box;
                    _eventsService.UpdateEvent(_next);
                }
            }

            return base.OnSaving();
        }
        #endregion

        #region Methods

        public bool Show(int idAnimal)
        {
            var animal = _eventsService.GetAnimalData(idAnimal);
            Item = new ChangeBox
            {
                Animal = animal,
                Date = DateTime.Today,
                PrevBox = Global.Boxes.FirstOrDefault(x => x.Id == animal.IdBox)
            };

            SetMarginDates();

            return base.Show();
        }

        public bool Show(ChangeBox item)
        {
            Item = item;
            SetMarginDates();
            return base.Show();
        }

        private void SetMarginDates()
        {
            // Gives the latest earlier move, and on a tied date the highest Id. Moves on the same
            // date as Item fall in neither margin. The margins are not recomputed when Date is
            // edited later.
            _prev = Item.Animal.Events
                .OfType<ChangeBox>()
                .OrderBy(x => x.Date)
                .ThenBy(x => x.Id)
                .LastOrDefault(x => x.Date < Item.Date);

            // The sort is descending, so LastOrDefault gives the earliest later move, with the
            // lowest Id on a tied date. For moves on the 1st, 5th and 9th with Item on the 6th,
            // this gives the 9th and the query above gives the 5th.
            _next = Item.Animal.Events
                .OfType<ChangeBox>()
                .OrderByDescending(x => x.Date)
                .ThenByDescending(x => x.Id)
                .LastOrDefault(x => x.Date > Item.Date);
        }
        #endregion

        #region Properties
        
        public IList<Box> Boxes
        {
            get
            {
                // For a new event the animal's current box is left out, so an animal in box 3 is
                // offered every box except 3. An existing event lists all boxes.
                return Global.Boxes
                    .Where(x => Item.Id != 0 || x.Id != Item.Animal.IdBox)
                    .ToList();
            }
        }

        public Box SelectedBox
        {
            get { return Item.Box; }
            set
            {
                Item.Box = value;
                OnPropertyChanged(() => SelectedBox);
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

        public bool DisableNumberAndDate { get; set; }

        public DateTime Registered
        {
            get { return DateTime.Today; }
        }
        
        public String RegisteredBy
        {
            get
            {
                // A stored event shows the recording user's name, or null if that user is not in
                // Global.Users. A new event shows the current identity.
                return Item.Id != 0
                    ? Global.Users.FirstOrDefault(x => x.Id == Item.IdUser)?.Name
                    : PrincipalHelper.Identity.Name;
            }
        }

        public DelegateCommand DefineBoxesCommand { get; set; }
        #endregion

        #region Command

        private void OnDefineBoxes()
        {
            var dlg = new BoxUpdateViewModel(
                () => _configService.GetBoxes(Global.CompanyId), 
                item => _configService.CanDeleteBox(Global.CompanyId, item.Id),
                items => _configService.UpdateBoxes(Global.CompanyId, PrincipalHelper.Identity.Name, items));

            // Only after the box dialog is confirmed are the cached boxes reloaded and Boxes
            // re-raised, so the list picks up the edits.
            if (dlg.Show())
            {
                Global.ResetBoxes();
                OnPropertyChanged(() => Boxes);
            }
        }
        #endregion
    }
}
