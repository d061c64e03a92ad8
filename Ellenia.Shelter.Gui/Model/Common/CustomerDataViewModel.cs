/*
 * Backs a customer picker. Typing QueryText filters a data loader by name, or by Pesel or Nip
 * prefix, and exposes up to seven matches. A chosen, newly added or edited customer is stored in
 * one of two slots, and the SecondCustomer flag decides which slot the Customer property reads and
 * writes. Customer1 and Customer2 report the slots in a compacted form. Adding and editing open a
 * CustomerUpdateViewModel dialog, selecting a customer invokes the optional constructor callback,
 * and validation requires a selected customer with a non-blank name.
 */
using Ellenia.Core.Gui.Model;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Services.Model;
using Ellenia.Core.Services.Model.Criteria;
using Ellenia.Core.Services.Model.Customers;
using System;
using System.Collections.Generic;
using System.Threading;
using Criteria = Ellenia.Core.Services.Model.Criteria;

namespace Ellenia.Shelter.Gui.Model.Common
{
    public class CustomerDataViewModel : ValidationViewModel
    {
        private ICoreCustomerService _customersService = ServiceLocator.GetService<ICoreCustomerService>();
        private Ellenia.Shelter.Services.Model.IEventsService _contractsService = ServiceLocator.GetService<Ellenia.Shelter.Services.Model.IEventsService>();
        private IDataViewLoader _customerLoader;
        private Action _customerSelected;

        public CustomerDataViewModel(bool searchVisible = true, bool editVisible = true, bool contractVisible = true, bool secondCustomerVisible = false, Action customerSelected = null)
        {
            _customerSelected = customerSelected;

            SearchVisible = searchVisible;
            ContractVisible = contractVisible;
            // Even when the caller asks for editing, it is shown only if the current principal is
            // in role "125".
            EditVisible = editVisible && Thread.CurrentPrincipal.IsInRole("125");
            // The second-customer option also needs the global setting, whatever the caller
            // passes.
            SecondCustomerVisible = secondCustomerVisible && Global.Settings.CanAddSecondCustomer;

            // One loader is created and sorted by Name ascending here; later queries only replace
            // its filter, so the sort stays.
            _customerLoader = _customersService.GetDataLoader(typeof(Customer));
            _customerLoader.SetSort(Criteria.Order.Asc("Name"));

            // Starts empty rather than null, so bindings have a collection before the first query.
            _queryCollection = new List<Customer>();

            AddNewCustomerCommand = new DelegateCommand(OnAddNewCustomer);
            EditCustomerCommand = new DelegateCommand(OnEditCustomer, CanEditCustomer);
        }

        #region Customer

        private int _queryType;
        public int QueryType
        {
            get { return _queryType; }
            set { SetProperty(ref _queryType, value, () => QueryType); }
        }

        private string _queryText;
        public string QueryText
        {
            get { return _queryText; }
            set
            {
                SetProperty(ref _queryText, value, () => QueryText);
                // Every text change runs a query at once, so QueryType must already hold the
                // wanted mode when the text is set.
                SetQueryCollection(value);
            }
        }

        private IEnumerable<Customer> _queryCollection;
        public IEnumerable<Customer> QueryCollection
        {
            get { return _queryCollection; }
            set { SetProperty(ref _queryCollection, value, () => QueryCollection); }
        }

        private int _contractType;
        public int ContractType
        {
            get { return _contractType; }
            set { SetProperty(ref _contractType, value, () => ContractType); }
        }

        private Customer _customer1;
        private Customer _customer2;

        public Customer Customer1
        {
            // When only the second slot is filled, it is reported as Customer1.
            get { return _customer1 ?? _customer2; }
        }

        public Customer Customer2
        {
            // Non-null only when both slots are filled. With the first slot null and the second
            // set, Customer1 gives the second and Customer2 gives null.
            get { return _customer1 != null ? _customer2 : null; }
        }

        public Customer Customer
        {
            get
            {
                return _secondCustomer ? _customer2 : _customer1;
            }
            set
            {
                if (_secondCustomer)
                {
                    SetProperty(ref _customer2, value, () => Customer);
                }
                else
                {
                    SetProperty(ref _customer1, value, () => Customer);
                }
            }
        }

        public bool SearchVisible { get; private set; }

        public bool ContractVisible { get; private set; }

        public bool EditVisible { get; private set; }

        public bool SecondCustomerVisible { get; private set; }

        private bool _secondCustomer;
        public bool SecondCustomer
        {
            get { return _secondCustomer; }
            set
            {
                SetProperty(ref _secondCustomer, value, () => SecondCustomer);
                // Toggling switches the slot Customer reads, so bindings on Customer and the edit
                // command's availability must be told.
                OnPropertyChanged(() => Customer);
                EditCustomerCommand.RaiseCanExecuteCommand();
            }
        }

        public DelegateCommand AddNewCustomerCommand { get; set; }
        private void OnAddNewCustomer()
        {
            var viewModel = new CustomerUpdateViewModel(QueryText, () => Global.Settings);
            if (viewModel.Show())
            {
                // The dialog was seeded with the current QueryText, and the saved item goes
                // through SetCustomer so the selection callback runs.
                SetCustomer(viewModel.Item);
            }
        }

        public DelegateCommand EditCustomerCommand { get; set; }
        private bool CanEditCustomer()
        {
            return Customer != null;
        }
        private void OnEditCustomer()
        {
            // A copy is edited, so a cancelled dialog leaves the current customer untouched. On
            // confirm the returned item replaces it in the active slot, without invoking the
            // selection callback.
            var viewModel = new CustomerUpdateViewModel(Customer.Copy(), () => Global.Settings);
            if (viewModel.Show())
            {
                Customer = viewModel.Item;
            }
        }

        private void SetQueryCollection(string value)
        {
            ICriterion criteria;
            if (QueryType == 0)
            {
                // QueryType 0 matches a name prefix; any other value matches either Pesel or Nip,
                // e.g. text "123" becomes Like "123%".
                criteria = Criteria.Expression.Like("Name", value + "%");
            }
            else
            {
                criteria = Criteria.Expression.Or(
                    Criteria.Expression.Like("Pesel", value + "%"),
                    Criteria.Expression.Like("Nip", value + "%")
                    );
            }

            _customerLoader.SetFilter(criteria);
            // Only the first seven matches, from index 0, are fetched.
            QueryCollection = _customerLoader.GetDataItems<Customer>(0, 7);
        }

        internal void SetCustomer(Customer customer)
        {
            Customer = customer;
            _customerSelected?.Invoke();
            // Raised after the callback, so the edit button reflects the newly set customer.
            EditCustomerCommand.RaiseCanExecuteCommand();
        }

        internal void SetCustomer(int customerId)
        {
            SetCustomer(_customersService.GetCustomer(customerId));
        }

        protected override bool OnValidate(int page)
        {
            if (Validate(() => this.QueryText, x => Customer == null, "Wybierz lub wprowadź dane osoby"))
            {
                // The name check runs only when the first Validate call returns true. Its result
                // is then returned directly, and base.OnValidate is not reached.
                return Validate(() => Customer.Name, x => string.IsNullOrWhiteSpace(x), "Nazwa osoby jest wymagana");
            }

            return base.OnValidate(page);
        }
        #endregion
    }
}
