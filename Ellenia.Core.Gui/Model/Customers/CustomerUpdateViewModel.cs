using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Gui.View;
using Ellenia.Core.Services.Model;
using Ellenia.Core.Services.Model.Customers;

namespace Ellenia.Core.Gui.Model
{
	/// <summary>
	/// Dialog with the data of a new or changed customer, saved through
	/// ICoreCustomerService.UpdateCustomer; Item is the customer as saved.
	/// </summary>
	public class CustomerUpdateViewModel : DialogModel<Customer>
	{
		public const int PersonType = 1;
		public const int InstitutionType = 2;

		private readonly Func<CoreSettings> _getSettings;

		/// <summary>
		/// A new customer; the text searched for becomes his PESEL (11 digits), NIP (10 digits)
		/// or name.
		/// </summary>
		public CustomerUpdateViewModel(string queryText, Func<CoreSettings> getSettings)
			: this(NewCustomer(queryText), getSettings)
		{
		}

		public CustomerUpdateViewModel(Customer customer, Func<CoreSettings> getSettings)
			: base(new CustomerUpdateView())
		{
			_getSettings = getSettings;
			Item = customer;
			IsNew = customer.Id == 0;
			Types = new Dictionary<int, string> { { PersonType, TypeDescription(PersonType) }, { InstitutionType, TypeDescription(InstitutionType) } };
			DocTypes = new List<string> { "Dowód osobisty", "Paszport", "Prawo jazdy", "Legitymacja" };
		}

		public bool IsNew { get; private set; }

		public string Title
		{
			get { return IsNew ? "Nowy klient" : "Dane klienta"; }
		}

		public IDictionary<int, string> Types { get; private set; }

		public IList<string> DocTypes { get; private set; }

		/// <summary>
		/// The status is changed by users with the permission 125.
		/// </summary>
		public bool StatusEditable
		{
			get { return Thread.CurrentPrincipal.IsInRole("125"); }
		}

		/// <summary>
		/// A blocked customer (CustomerStatus.Locked) takes part in no new operation.
		/// </summary>
		public bool Blocked
		{
			get { return Item.Status == CustomerStatus.Locked; }
			set
			{
				Item.Status = value ? CustomerStatus.Locked : CustomerStatus.Active;
				OnPropertyChanged(() => Blocked);
			}
		}

		/// <summary>
		/// The customer consented to the processing of his personal data; the date and the user
		/// are recorded when it is ticked.
		/// </summary>
		public bool Consent
		{
			get { return Item.Giodo.InputDate.HasValue; }
			set
			{
				Item.Giodo.InputDate = value ? DateTime.Now : (DateTime?)null;
				Item.Giodo.InputUserSymbol = value ? CurrentPoint.User : null;
				OnPropertyChanged(() => Consent);
			}
		}

		public static string TypeDescription(int type)
		{
			return type == InstitutionType ? "Instytucja / firma" : "Osoba fizyczna";
		}

		protected override bool OnValidate(int page)
		{
			Validate(() => Item.Name, x => string.IsNullOrWhiteSpace(x), "Podaj nazwę (imię i nazwisko) klienta");
			Validate(() => Item.Pesel, x => !string.IsNullOrWhiteSpace(x) && !IsValidPesel(x.Trim()), "PESEL składa się z 11 cyfr");
			Validate(() => Item.Nip, x => !string.IsNullOrWhiteSpace(x) && Digits(x).Length != 10, "NIP składa się z 10 cyfr");
			Validate(() => Item.Email, x => !string.IsNullOrWhiteSpace(x) && !x.Contains("@"), "Nieprawidłowy adres e-mail");
			return base.OnValidate(page);
		}

		protected override bool OnSaving()
		{
			var settings = _getSettings != null ? _getSettings() : null;
			Item.Name = TextCasing.Apply(Item.Name.Trim(), settings);
			TextCasing.Apply(Item.Address, settings);
			if (!string.IsNullOrWhiteSpace(Item.Pesel))
				Item.Pesel = Item.Pesel.Trim();
			try
			{
				Item.Id = ServiceLocator.GetService<ICoreCustomerService>().UpdateCustomer(Item, CurrentPoint.Id, CurrentPoint.User);
			}
			catch (Exception ex)
			{
				MessageBox.ShowError("Nie można zapisać danych klienta", ex);
				return false;
			}
			return base.OnSaving();
		}

		private static Customer NewCustomer(string queryText)
		{
			var customer = new Customer { Type = PersonType, Status = CustomerStatus.Active, IdCompany = CurrentPoint.Id };
			var text = (queryText ?? "").Trim();
			var digits = Digits(text);
			if (digits.Length == 11 && text.Length == 11)
				customer.Pesel = digits;
			else if (digits.Length == 10 && text.All(x => char.IsDigit(x) || x == '-' || x == ' '))
				customer.Nip = text;
			else
				customer.Name = text;
			return customer;
		}

		private static string Digits(string text)
		{
			return new string(text.Where(char.IsDigit).ToArray());
		}

		private static bool IsValidPesel(string pesel)
		{
			return pesel.Length == 11 && pesel.All(char.IsDigit);
		}
	}
}
