using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Input;
using Ellenia.Core.Gui.Collections;
using Ellenia.Core.Gui.Helpers;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Services.Model;
using Ellenia.Core.Services.Model.Criteria;
using Ellenia.Core.Services.Model.Customers;

namespace Ellenia.Core.Gui.Model
{
	/// <summary>
	/// The customers module: the register of customers, found by name or by PESEL/NIP, added,
	/// edited, blocked and deleted, with tabs of the selected customer's details (Details) placed
	/// where the settings say (208).
	/// </summary>
	public class CustomersViewModel : ListViewModel<Customer>
	{
		public const int QueryByName = 0;
		public const int QueryByNumber = 1;

		private readonly bool _pointCustomersOnly;
		private readonly Func<CoreSettings> _getSettings;
		private readonly ICoreCustomerService _customerService;
		private readonly Action _search;
		private readonly Action _showDetails;
		private readonly Dictionary<ICustomerDetailsViewModel, int> _shownCustomers = new Dictionary<ICustomerDetailsViewModel, int>();
		private IList<ICustomerDetailsViewModel> _details = new List<ICustomerDetailsViewModel>();
		private IList<ICustomerDetailsViewModel> _visibleDetails = new List<ICustomerDetailsViewModel>();
		private ICustomerDetailsViewModel _selectedDetails;
		private bool _commandsBuilt;
		private bool _activated;
		private int _queryType;
		private string _queryText;

		/// <param name="pointCustomersOnly">Only the customers entered in the current point are listed.</param>
		/// <param name="getSettings">The program's settings (place of the details, letter case).</param>
		public CustomersViewModel(bool pointCustomersOnly, Func<CoreSettings> getSettings)
		{
			_pointCustomersOnly = pointCustomersOnly;
			_getSettings = getSettings;
			_customerService = ServiceLocator.GetService<ICoreCustomerService>();
			_search = RefreshItems;
			_showDetails = ShowDetails;

			SearchCommand = new DelegateCommand(RefreshItems);
			EditCommand = new DelegateCommand(OnEditCustomer, () => IsSelectedItem() && Thread.CurrentPrincipal.IsInRole("110"));
			DetailsFilterCommand = new DelegateCommand(() => SelectedDetails.OnFilterVisibleChanged(), () => SelectedDetails != null && SelectedDetails.FilterButtonVisible);
			QueryTypes = new Dictionary<int, string> { { QueryByName, "Nazwa" }, { QueryByNumber, "PESEL / NIP" } };
			Details = new List<ICustomerDetailsViewModel> { new CustomerDetailsViewModel() };

			PropertyChanged += (s, e) =>
			{
				if (e.PropertyName == "SelectedItem")
					_showDetails.StartWithDelay(300);
			};
		}

		#region Search

		public IDictionary<int, string> QueryTypes { get; private set; }

		public int QueryType
		{
			get { return _queryType; }
			set
			{
				if (SetProperty(ref _queryType, value, () => QueryType) && !string.IsNullOrWhiteSpace(QueryText))
					RefreshItems();
			}
		}

		/// <summary>
		/// The text searched for: part of the name, or the beginning of the PESEL or NIP; the list
		/// follows it as the user types.
		/// </summary>
		public string QueryText
		{
			get { return _queryText; }
			set
			{
				if (SetProperty(ref _queryText, value, () => QueryText))
					_search.StartWithDelay(400);
			}
		}

		public ICommand SearchCommand { get; private set; }

		#endregion

		#region Details

		/// <summary>
		/// The tabs of details, in their order; the module shows those the user may see.
		/// </summary>
		public IList<ICustomerDetailsViewModel> Details
		{
			get { return _details; }
			protected set
			{
				var previous = _details;
				_details = value ?? new List<ICustomerDetailsViewModel>();
				if (_commandsBuilt)
				{
					foreach (var command in previous.SelectMany(x => x.Commands))
						Commands.Remove(command);
					foreach (var command in _details.SelectMany(x => x.Commands))
						Commands.Add(command);
				}
				_shownCustomers.Clear();
				OnPropertyChanged(() => Details);
				RefreshDetailsLayout();
			}
		}

		public IList<ICustomerDetailsViewModel> VisibleDetails
		{
			get { return _visibleDetails; }
			private set { SetProperty(ref _visibleDetails, value, () => VisibleDetails); }
		}

		public ICustomerDetailsViewModel SelectedDetails
		{
			get { return _selectedDetails; }
			set
			{
				if (!SetProperty(ref _selectedDetails, value, () => SelectedDetails))
					return;
				ShowDetails();
				((DelegateCommand)DetailsFilterCommand).RaiseCanExecuteCommand();
				OnPropertyChanged(() => DetailsFilterVisible);
				if (_commandsBuilt)
					RefreshCommandsState();
			}
		}

		/// <summary>
		/// The details are shown: the settings place them and the user may see a tab.
		/// </summary>
		public bool DetailsVisible
		{
			get { return DetailsPlacement != RegistryShowDetails.None && VisibleDetails.Count > 0; }
		}

		/// <summary>
		/// The side of the list where the details stand.
		/// </summary>
		public Dock DetailsDock
		{
			get { return DetailsPlacement == RegistryShowDetails.Right ? Dock.Right : Dock.Bottom; }
		}

		public bool DetailsFilterVisible
		{
			get { return SelectedDetails != null && SelectedDetails.FilterButtonVisible; }
		}

		/// <summary>
		/// Shows or hides the filter of the selected tab.
		/// </summary>
		public ICommand DetailsFilterCommand { get; private set; }

		/// <summary>
		/// The tab is shown and selected: its commands are offered.
		/// </summary>
		public bool IsActive(ICustomerDetailsViewModel child)
		{
			return DetailsVisible && SelectedDetails == child;
		}

		private RegistryShowDetails DetailsPlacement
		{
			get
			{
				var settings = _getSettings != null ? _getSettings() : null;
				return settings != null ? settings.RegistryShowDetails : RegistryShowDetails.Bottom;
			}
		}

		private void RefreshDetailsLayout()
		{
			VisibleDetails = Details.Where(x => x.Visible).ToList();
			if (SelectedDetails == null || !VisibleDetails.Contains(SelectedDetails))
				SelectedDetails = VisibleDetails.FirstOrDefault();
			OnPropertyChanged(() => DetailsVisible);
			OnPropertyChanged(() => DetailsDock);
		}

		/// <summary>
		/// Gives the selected tab the selected customer, unless it shows him already; nothing is
		/// read before the module is first shown.
		/// </summary>
		private void ShowDetails()
		{
			var details = SelectedDetails;
			if (!_activated || details == null || !DetailsVisible)
				return;
			var customerId = SelectedItem != null ? SelectedItem.Id : 0;
			int shown;
			if (_shownCustomers.TryGetValue(details, out shown) && shown == customerId)
				return;
			_shownCustomers[details] = customerId;
			details.SetCustomer(customerId);
		}

		#endregion

		/// <summary>
		/// Edits the selected customer (also on a double click in the list).
		/// </summary>
		public ICommand EditCommand { get; private set; }

		protected override IList<ModuleCommand> BuildCommands(IModuleCommandBuilder mcBuilder)
		{
			var commands = mcBuilder
				.AddNewCommand(new DelegateCommand(OnAddCustomer), "Dodaj klienta", "Dodaj nowego klienta", "110", "add.png")
				.AddNewCommand(EditCommand, "Edytuj klienta", "Zmień dane wybranego klienta", "110", "edit.png")
				.AddNewCommand(new DelegateCommand(OnChangeStatus, IsSelectedItem), "Zablokuj", "Zablokuj lub odblokuj wybranego klienta", "125", "lock.png", Key.F4)
				.AddNewCommand(new DelegateCommand(OnDeleteCustomer, IsSelectedItem), "Usuń klienta", "Usuń wybranego klienta", "120", "delete.png", Key.Delete)
				.AddNewCommand(new DelegateCommand(OnDeleteUnusedCustomers), "Usuń nieużywanych", "Usuń klientów, których nie dotyczy żadna operacja", "121", "bulk.png")
				.ToList();
			_commandsBuilt = true;
			foreach (var command in Details.SelectMany(x => x.Commands))
				commands.Add(command);
			return commands;
		}

		protected override void OnActivate()
		{
			base.OnActivate();
			_activated = true;
			// The user or the settings may have changed since the module was last shown.
			RefreshDetailsLayout();
			ShowDetails();
		}

		protected override IList<Customer> BuildItems()
		{
			var loader = _customerService.GetDataLoader(typeof(Customer));
			loader.SetSort(Order.Asc("Name"));
			loader.SetFilter(BuildCriterions());
			return new VirtualizingCollection<Customer>(loader, 100);
		}

		private IList<ICriterion> BuildCriterions()
		{
			var criterions = new List<ICriterion>();
			if (_pointCustomersOnly)
				criterions.Add(Expression.Eq("IdCompany", CurrentPoint.Id));
			var text = (QueryText ?? "").Trim();
			if (text.Length > 0)
			{
				criterions.Add(QueryType == QueryByName
					? Expression.Like("Name", "%" + text + "%")
					: Expression.Or(Expression.Like("Pesel", text + "%"), Expression.Like("Nip", text + "%")));
			}
			return criterions;
		}

		private void OnAddCustomer()
		{
			var model = new CustomerUpdateViewModel(QueryText, _getSettings);
			if (model.Show())
				Modified(model.Item.Id);
		}

		private void OnEditCustomer()
		{
			// A fresh copy: the dialog edits it, so a cancelled edit leaves the list as it was.
			var customer = _customerService.GetCustomer(SelectedItem.Id);
			if (customer == null)
			{
				Modified(0);
				return;
			}
			if (new CustomerUpdateViewModel(customer, _getSettings).Show())
				Modified(customer.Id);
		}

		private void OnChangeStatus()
		{
			var customer = _customerService.GetCustomer(SelectedItem.Id);
			if (customer == null)
				return;
			var block = customer.Status != CustomerStatus.Locked;
			var question = block
				? "Czy na pewno chcesz zablokować klienta {0}? Nie będzie mógł brać udziału w nowych operacjach."
				: "Czy na pewno chcesz odblokować klienta {0}?";
			if (!MessageBox.ShowQuestion(string.Format(question, customer.Name)))
				return;
			customer.Status = block ? CustomerStatus.Locked : CustomerStatus.Active;
			_customerService.UpdateCustomer(customer, CurrentPoint.Id, CurrentPoint.User);
			Modified(customer.Id);
		}

		private void OnDeleteCustomer()
		{
			var customer = SelectedItem;
			if (!_customerService.CanDeleteCustomer(customer.Id))
			{
				MessageBox.ShowMessage(string.Format("Klienta {0} dotyczą operacje (przyjęcia, wydania, zgłoszenia) lub jest przypisany do gminy, dlatego nie można go usunąć. Możesz go zablokować.", customer.Name), true);
				return;
			}
			if (!MessageBox.ShowQuestion(string.Format("Czy na pewno chcesz usunąć klienta {0}?", customer.Name), true, true))
				return;
			_customerService.DeleteCustomer(customer.Id, CurrentPoint.Id, CurrentPoint.User);
			Modified(0);
		}

		private void OnDeleteUnusedCustomers()
		{
			if (!MessageBox.ShowQuestion("Czy na pewno chcesz usunąć wszystkich klientów, których nie dotyczy żadna operacja? Tej operacji nie można cofnąć.", true, true))
				return;
			using (new OverrideCursor(Cursors.Wait))
				_customerService.DeleteUnusedCustomers();
			Modified(0);
			MessageBox.ShowMessage("Usunięto nieużywane dane klientów.");
		}

		/// <summary>
		/// Reads the list anew and selects the customer, or the row that was selected.
		/// </summary>
		private void Modified(int customerId)
		{
			var index = SelectedItem != null ? Items.IndexOf(SelectedItem) : -1;
			_shownCustomers.Clear();
			RefreshItems();
			var count = Math.Min(Items.Count, 100);
			Customer found = null;
			for (var i = 0; i < count && found == null; i++)
				if (Items[i] != null && Items[i].Id == customerId)
					found = Items[i];
			SelectedItem = found ?? (index >= 0 && index < Items.Count ? Items[index] : null);
		}
	}
}
