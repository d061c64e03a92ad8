/*
 * Lists the animals linked to the customer selected in the parent customers module, as one of that
 * module's detail pages. The parent calls SetCustomer, which writes the customer id into the
 * filter and reapplies it, so rows from the events service's loader are narrowed to that customer.
 * The page has two commands, adding an animal and opening an animal card, and their keys act only
 * while the parent reports this page as active. Every command-state refresh is passed up to the
 * parent so its toolbar stays in step.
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
    /// The generic arguments bind the shared customer filter model to CustomerAnimalsView rows, and
    /// ICustomerDetailsViewModel is what lets the parent hold this page in its Details list.
    /// </summary>
    public class CustomerAnimalsViewModel : FilteredListViewModel<CustomerDetailsFilterModel, CustomerAnimalsView>, ICustomerDetailsViewModel
    {
        /// <summary>
        /// Supplies the data loader for the item list and is taken from the service locator in the
        /// constructor.
        /// </summary>
        IEventsService _eventsService;

        /// <summary>
        /// The owning customers module, read for its selected customer and active page and told
        /// about every command refresh.
        /// </summary>
        private CustomersViewModel _parent;

        //***********************************************************
        public CustomerAnimalsViewModel(CustomersViewModel parent)
        {
            _parent = parent;
            _eventsService = ServiceLocator.GetService<IEventsService>();

            // Runs only after both fields are set, because BuildItems dereferences _eventsService
            // and the command lambdas read _parent.
            Initialize();
        }

        //***************************************************************
        protected override IList<ModuleCommand> BuildCommands(IModuleCommandBuilder mcBuilder)
        {
            // Both commands check _parent.IsActive(this), so Insert and Return act only on the
            // page the parent treats as active. Adding needs a selected customer, and showing
            // details needs a selected animal row.
            return mcBuilder
                //dodaj nowego zwierzaka
                .AddNewCommand(new DelegateCommand(() => OnNewAnimalCard(), () => CanNewAnimalCard()), 
                                Resources.CMD_ANIMALS_INPUT, 
                                Resources.CMD_ANIMALS_INPUT_TOOLTIP, "10",
                                "add.png", Key.Insert, () => _parent.IsActive(this)
                ) 
            //pokaż szczegóły zwierzaka
                .AddNewCommand(new DelegateCommand(() => OnShowAnimalCard(SelectedItem.IdAnimal), IsSelectedItem), 
                                Resources.CMD_ANIMALS_DETAILS, 
                                Resources.CMD_ANIMALS_DETAILS_TOOLTIP, "1",
                                "show.png", Key.Return, () => _parent.IsActive(this)
                )
            .ToList();
        }

        //***************************************************************
        protected override IList<CustomerAnimalsView> BuildItems()
        {
            // Rows are not built in memory here; the collection pulls them through the loader that
            // the events service returns for CustomerAnimalsView.
            return 
                new VirtualizingCollection<CustomerAnimalsView>(
                    _eventsService.GetDataLoader(typeof(CustomerAnimalsView)),
                    100);
        }

        //***************************************************************
        public override void RefreshCommandsState()
        {
            // The base updates this page's own commands first.
            base.RefreshCommandsState();
            // The parent is refreshed as well because the add command depends on the parent's
            // selected customer. The null-conditional skips this when no parent is set.
            _parent?.RefreshCommandsState();
        }

        //***************************************************************
        private void OnShowAnimalCard(int id)
        {
            // Takes an animal id, which is either the IdAnimal of the selected row or the id of an
            // animal that was just added.
            Helpers.ViewerHelper.ShowAnimalCard(id);
        }

        //***************************************************************
        private bool CanNewAnimalCard()
        {
            // Without a selected customer there is no id to hand to the add dialog, so the command
            // stays disabled.
            return _parent.SelectedItem != null;
        }

        //***************************************************************
        private void OnNewAnimalCard()
        {
            var model = new AddInputViewModel();
            // The dialog gets the selected customer's id. Nothing else happens unless Show returns
            // true, and then the global ShowAnimalCardAfterInsert setting chooses between opening
            // the new animal's card and reloading this list.
            if (model.Show(_parent.SelectedItem.Id)) {
                //Jeżeli jest ustawiona opcja wyświetlenia po wprowadzeniu
                if (Global.Settings.ShowAnimalCardAfterInsert)
                    OnShowAnimalCard(model.Animal.Id);
                else
                    RefreshItems();
            }
        }

        #region ICustomerDetailsViewModel

        //***************************************************************
        public string Title
        {
            // Caption the parent shows for this detail page.
            get { return Resources.CUSTOMER_ANIMALS; }
        }

        //***************************************************************
        ObservableCollection<ModuleCommand> ICustomerDetailsViewModel.Commands
        {
            // Explicit interface implementation that hands the base class's command collection to
            // the parent.
            get { return base.Commands; }
        }

        //***************************************************************
        public bool Visible
        {
            get
            {
                // Evaluated on every read against the current thread principal, so a change of
                // principal changes visibility without a rebuild.
                return System.Threading.Thread.CurrentPrincipal.IsInRole("1");
            }
        }

        //***************************************************************
        public bool FilterButtonVisible
        {
            get
            {
                // This page has no filter panel of its own, and its filter changes only through
                // SetCustomer.
                return false;
            }
        }

        //***************************************************************
        public void SetCustomer(int customerId)
        {
            Filter.IdCustomer = customerId;
            // Setting the id alone does not reload anything; OnApplyFilter must follow so the list
            // shows the new customer's animals.
            OnApplyFilter();
        }

        //***************************************************************
        public void OnFilterVisibleChanged()
        {
        }

        #endregion
    }
}
