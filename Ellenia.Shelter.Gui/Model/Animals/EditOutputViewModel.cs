/*
 * Corrects an existing release in a two-page wizard, writing most fields straight into the given
 * Output as they change and saving it through IEventsService in OnSaving. The selected scheme
 * drives the flow: its output type decides whether the customer page is reached, and its number
 * type, minimum length and prefix shape the release number. OnValidate checks the page being left,
 * and the customer page only for schemes that take a customer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Services.Model;
using Ellenia.Shelter.Gui.Model.Common;
using Ellenia.Shelter.Gui.View.Animals;
using Ellenia.Shelter.Services.Model;
using Ellenia.Shelter.Services.Model.Config;
using Ellenia.Shelter.Services.Model.Events;

namespace Ellenia.Shelter.Gui.Model.Animals
{
	/// <summary>
	/// Two-page wizard correcting a release: page 0 holds the scheme, number, date, remarks and the
	/// planned inspection, page 1 the customer when the scheme's output type takes one.
	/// </summary>
	public class EditOutputViewModel : WizardDialogModel<Output>
	{
		private readonly IEventsService _eventsService;
		private string _number;
		private OutputScheme _selectedSchema;

		public EditOutputViewModel(Output output)
			: base(new EditOutputView(), 2)
		{
			_eventsService = ServiceLocator.GetService<IEventsService>();
			// Read once here, so a role change while the dialog is open has no effect.
			DisableNumberAndDate = !Thread.CurrentPrincipal.IsInRole("610");
			CustomerData = new CustomerDataViewModel(true, true, true, false, null);
			// Null when the release has no Number.
			Number = output.Number?.ToShortString();

			Item = output;
			CustomerData.Customer = Item.Customer;
			Schemes = ServiceLocator.GetService<IConfigurationService>().GetOutputSchemes(Global.CompanyId);
			// Set last: the setter writes Schema and IdOutputType into Item and may clear
			// CustomerData.Customer, so both must exist first, and a scheme without a customer
			// drops the customer read above.
			SelectedSchema = Schemes.FirstOrDefault(x => x.Id == Item.IdSchema);
		}

		protected override bool OnValidate(int page)
		{
			if (page == 0)
			{
				Validate(() => Date, x => x > DateTime.Today, "Nie można wprowadzić operacji z przyszłą datą");
				// The number check runs only when the scheme check returns true, since it reads
				// the scheme's number type and minimum length.
				if (Validate(() => SelectedSchema, x => x == null, "Nie wybrano schematu wydania")
					&& Validate(() => Number, x => !Ellenia.Core.Services.Model.Number.IsValidNumber(x, SelectedSchema.NumberType, SelectedSchema.NumberMinLength), "Nieprawidłowy format numeru wydania"))
				{
					var eventId = _eventsService.GetEventId(new Ellenia.Core.Services.Model.Number(Number, SelectedSchema.NumberPrefix), Global.CompanyId);
					// An id of 0 means no event has this number; the edited release's own id is
					// allowed, so editing release 40 passes when the number belongs to 40 but
					// fails when it belongs to 42.
					if (eventId != 0 && eventId != Item.Id)
						Validate(() => Number, x => true, "Wydanie o podanym numerze już istnieje");
				}
			}

			if (page == 1 && SelectedSchema?.OutputType.HasCustomer == true)
			{
				if (Validate(() => CustomerData, x => !x.RunValidation(), "Wybierz lub wprowadź dane klienta")
					&& CustomerData.Customer1.Status == CustomerStatus.Locked)
				{
					// A locked customer stops the wizard here, without the base validation.
					MessageBox.ShowError($"Osoba '{CustomerData.Customer1.Name}' została zablokowana.\nNie można zarejestrować wydania zwierzęcia dla tej osoby.");
					return false;
				}
			}

			return base.OnValidate(page);
		}

		protected override bool OnSaving()
		{
			// A new Number is built from the text and the scheme's prefix rather than changing the
			// old one in place.
			Item.Number = new Ellenia.Core.Services.Model.Number(Number, SelectedSchema.NumberPrefix);
			Item.Customer = CustomerData.Customer;
			_eventsService.UpdateEvent(Item);
			return base.OnSaving();
		}

		public bool DisableNumberAndDate { get; private set; }

		public IList<OutputScheme> Schemes { get; private set; }

		public OutputScheme SelectedSchema
		{
			get { return _selectedSchema; }
			set
			{
				SetProperty(ref _selectedSchema, value, () => SelectedSchema);
				if (value == null)
					return;
				// Schemes with a customer go on to page 1 and save there; the others save from
				// page 0.
				NextVisible = value.OutputType.HasCustomer;
				SaveVisible = !value.OutputType.HasCustomer;
				Item.Schema = value;
				Item.IdOutputType = value.OutputType.Id;
				if (!value.OutputType.HasCustomer)
					CustomerData.Customer = null;
			}
		}

		public string Number
		{
			get { return _number; }
			set { SetProperty(ref _number, value, () => Number); }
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

		public string Remarks
		{
			get { return Item.Remarks; }
			set
			{
				Item.Remarks = value;
				OnPropertyChanged(() => Remarks);
			}
		}

		public string AnimalAddress
		{
			get { return Item.AnimalAddress; }
			set
			{
				Item.AnimalAddress = value;
				OnPropertyChanged(() => AnimalAddress);
			}
		}

		public IDictionary<int, string> InspectionTypes => Global.InspectionTypes;

		public int InspectionType
		{
			get { return Item.InspectionType; }
			set
			{
				Item.InspectionType = value;
				OnPropertyChanged(() => InspectionType);
			}
		}

		public DateTime? InspectionDate
		{
			get { return Item.InspectionDate; }
			set
			{
				Item.InspectionDate = value;
				OnPropertyChanged(() => InspectionDate);
			}
		}

		public CustomerDataViewModel CustomerData { get; private set; }
	}
}
