using System.Collections.ObjectModel;
using System.Threading;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Services.Model;
using Ellenia.Core.Services.Model.Customers;

namespace Ellenia.Core.Gui.Model
{
	/// <summary>
	/// The default details tab of the customers module: the selected customer's own data.
	/// </summary>
	public class CustomerDetailsViewModel : ViewModel, ICustomerDetailsViewModel
	{
		private Customer _customer;

		public CustomerDetailsViewModel()
		{
			Commands = new ObservableCollection<ModuleCommand>();
		}

		public string Title
		{
			get { return "Dane klienta"; }
		}

		public ObservableCollection<ModuleCommand> Commands { get; private set; }

		/// <summary>
		/// Personal data are shown to users with the permission 101.
		/// </summary>
		public bool Visible
		{
			get { return Thread.CurrentPrincipal.IsInRole("101"); }
		}

		public bool FilterButtonVisible
		{
			get { return false; }
		}

		/// <summary>
		/// The customer as read when selected; null for none.
		/// </summary>
		public Customer Customer
		{
			get { return _customer; }
			private set
			{
				SetProperty(ref _customer, value, () => Customer);
				OnPropertyChanged(() => TypeDesc);
				OnPropertyChanged(() => StatusDesc);
				OnPropertyChanged(() => ConsentDesc);
			}
		}

		public string TypeDesc
		{
			get { return Customer == null ? null : CustomerUpdateViewModel.TypeDescription(Customer.Type); }
		}

		public string StatusDesc
		{
			get { return Customer == null ? null : Customer.Status == CustomerStatus.Locked ? "Zablokowany" : "Aktywny"; }
		}

		/// <summary>
		/// The consent to the processing of personal data: when and by whom it was recorded.
		/// </summary>
		public string ConsentDesc
		{
			get
			{
				if (Customer == null)
					return null;
				var giodo = Customer.Giodo;
				return giodo.InputDate.HasValue
					? string.Format("Tak, {0:yyyy-MM-dd}{1}", giodo.InputDate.Value, string.IsNullOrEmpty(giodo.InputUserSymbol) ? "" : " (" + giodo.InputUserSymbol + ")")
					: "Nie";
			}
		}

		public void SetCustomer(int customerId)
		{
			Customer = customerId > 0 ? ServiceLocator.GetService<ICoreCustomerService>().GetCustomer(customerId) : null;
		}

		/// <summary>
		/// The tab has no filter.
		/// </summary>
		public void OnFilterVisibleChanged()
		{
		}
	}
}
