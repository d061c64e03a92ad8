/*
 * Lists notifications for the customer selected in the parent customers module, as one of that
 * module's detail pages. It mirrors the animals page. SetCustomer stores the customer id in the
 * filter and reapplies it, and rows come from the events service's loader for NotificationView.
 * The page has two commands, adding a notification and opening one, and their keys act only while
 * the parent reports this page as active. Each command-state refresh is forwarded to the parent.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

using Ellenia.Core.Gui.Collections;
using Ellenia.Core.Gui.Model;
using Ellenia.Core.Gui.Model.Base;

using Ellenia.Core.Services.Model;

using Ellenia.Shelter.Gui.Helpers;
using Ellenia.Shelter.Gui.Model.Animals;
using Ellenia.Shelter.Gui.Properties;
using Ellenia.Shelter.Services.Model;
using Ellenia.Shelter.Services.Model.Animals;


namespace Ellenia.Shelter.Gui.Model
{
    /// <summary>
    /// The shared customer filter model is paired with NotificationView rows, and the interface
    /// lets the parent keep this page among its details.
    /// </summary>
    public class CustomerNotificationsViewModel : FilteredListViewModel<CustomerDetailsFilterModel, NotificationView>, ICustomerDetailsViewModel
    {
        /// <summary>
        /// Fetched from the service locator in the constructor and used only to obtain the row
        /// loader.
        /// </summary>
        IEventsService _eventsService;

        /// <summary>
        /// The customers module that owns this page. It provides the selected customer and decides
        /// whether this page is active.
        /// </summary>
        private CustomersViewModel _parent;

        //***********************************************************
        public CustomerNotificationsViewModel(CustomersViewModel parent)
        {
            _parent = parent;
            _eventsService = ServiceLocator.GetService<IEventsService>();

            // Called after both fields are assigned, since BuildItems and the command lambdas
            // depend on them.
            Initialize();
        }

        //***************************************************************
        protected override IList<ModuleCommand> BuildCommands(IModuleCommandBuilder mcBuilder)
        {
            // Adding needs a selected customer, and showing details needs a selected notification
            // row. Both commands check _parent.IsActive(this), so their Insert and Return keys
            // apply only to the active page.
            return mcBuilder
                //dodaj nowe zgłoszenie
                .AddNewCommand(new DelegateCommand(() => OnNewNotificationCard(), () => CanNewNotificationCard()), 
                                Resources.CMD_NOTIFICATIONS_ADD, 
                                Resources.CMD_NOTIFICATIONS_ADD_TOOLTIP, "1",
                                "add.png", Key.Insert, () => _parent.IsActive(this)
                ) 
            //pokaż szczegóły zgłoszenia
                .AddNewCommand(new DelegateCommand(() => OnShowNotificationCard(SelectedItem.Id), IsSelectedItem), 
                                Resources.CMD_NOTIFICATIONS_DETAILS, 
                                Resources.CMD_NOTIFICATIONS_DETAILS_TOOLTIP, "1",
                                "show.png", Key.Return, () => _parent.IsActive(this)
                )
            .ToList();
        }

        //***************************************************************
        protected override IList<NotificationView> BuildItems()
        {
            // The virtualizing collection reads rows through the loader the events service returns
            // for NotificationView, so nothing is preloaded here.
            return 
                new VirtualizingCollection<NotificationView>(
                    _eventsService.GetDataLoader(typeof(NotificationView)),
                    100);
        }

        //***************************************************************
        public override void RefreshCommandsState()
        {
            // Base command states are refreshed first.
            base.RefreshCommandsState();
            // The parent is refreshed next because the add command depends on the parent's current
            // selection. The null-conditional guards against a missing parent.
            _parent?.RefreshCommandsState();
        }

        //***************************************************************
        private void OnShowNotificationCard(int id)
        {
            // Opens a notification card by id, taken from the selected row when called from the
            // details command.
            Helpers.ViewerHelper.ShowNotificationCard(id);
        }

        //***************************************************************
        private bool CanNewNotificationCard()
        {
            // The add dialog needs a customer id, so the command is disabled while the parent has
            // no selection.
            return _parent.SelectedItem != null;
        }

        //***************************************************************
        private void OnNewNotificationCard()
        {
            var model = new AddNotificationViewModel();
            // Show receives the selected customer's id. Only a true result leads on: the
            // ShowAnimalCardAfterInsert setting then decides between calling
            // OnShowNotificationCard with model.Animal.Id and reloading the list.
            if (model.Show(_parent.SelectedItem.Id)) {
                //Jeżeli jest ustawiona opcja wyświetlenia po wprowadzeniu
                if (Global.Settings.ShowAnimalCardAfterInsert)
                    OnShowNotificationCard(model.Animal.Id);
                else
                    RefreshItems();
            }
        }

        #region ICustomerDetailsViewModel

        //***************************************************************
        public string Title
        {
            // Caption the parent uses for this page.
            get { return Resources.CUSTOMER_NOTIFICATIONS; }
        }

        //***************************************************************
        ObservableCollection<ModuleCommand> ICustomerDetailsViewModel.Commands
        {
            // Explicit interface member that returns the command collection built by the base
            // class.
            get { return base.Commands; }
        }

        //***************************************************************
        public bool Visible
        {
            get
            {
                // Re-checked against the current thread principal each time the parent reads it.
                return System.Threading.Thread.CurrentPrincipal.IsInRole("1");
            }
        }

        //***************************************************************
        public bool FilterButtonVisible
        {
            get
            {
                // No filter panel is offered; the customer id from SetCustomer is the only filter
                // input.
                return false;
            }
        }

        //***************************************************************
        public void SetCustomer(int customerId)
        {
            Filter.IdCustomer = customerId;
            // The filter change takes effect only when OnApplyFilter reloads the list.
            OnApplyFilter();
        }

        //***************************************************************
        public void OnFilterVisibleChanged()
        {
        }

        #endregion
    }
}
