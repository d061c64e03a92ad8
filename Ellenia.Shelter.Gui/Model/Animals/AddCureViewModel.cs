/*
 * Drives a wizard dialog that registers a new treatment (Cure) for an animal or edits an existing
 * one. The Animal constructor builds a two-page wizard around a fresh Cure dated today, while the
 * Cure constructor opens a one-page editor with Save shown at once. OnInitialize loads the
 * company's cure schemes and selects one, which through SetSchema fills the prefix, the number and
 * the item list. OnValidate checks the date, scheme, number format and duplicate numbers on page
 * 0, and other data and printout templates on page 1. OnSaving copies the scheme, items and
 * description into the Cure, then stores a new record with printouts and attachments or updates an
 * existing one.
 */
using Ellenia.Core.Gui.Reports;
using Ellenia.Core.Services.Model;
using Ellenia.Shelter.Gui.Reports;
using Ellenia.Shelter.Gui.View.Animals;
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using Ellenia.Shelter.Services.Model.Animals;
using Ellenia.Shelter.Services.Model;
using Ellenia.Core.Services.Model.Config;
using Ellenia.Shelter.Services.Model.Config;
using Ellenia.Shelter.Services.Model.Events;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Gui.Model.Common;

namespace Ellenia.Shelter.Gui.Model.Animals
{
	public class AddCureViewModel : WizardDialogModel<Cure>
	{
		IConfigurationService _configService;
		IEventsService _eventsService;

		string _numberPrefix;
		string _number;
		IList<CureScheme> _schemes;
		CureScheme _selectedSchema;
		ObservableCollection<CureItem> _items;
		public bool ShowOtherData { get; set; }
		public bool DisableNumber { get; set; }
		public bool DisableDate { get; set; }
		/// <summary>
		/// Reads and writes straight through to Item.Date; changing it does not draw a new number,
		/// because only a scheme change or a duplicate found in OnValidate does that.
		/// </summary>
		public DateTime Date
		{
			get { return Item.Date; }
			set { Item.Date = value; OnPropertyChanged(() => Date); }
		}
		public string NumberPrefix { get => _numberPrefix; set => SetProperty(ref _numberPrefix, value, ()=> NumberPrefix); }
		public string Number { get => _number; set => SetProperty(ref _number, value, ()=> Number); }
		/// <summary>
		/// Finds the global box whose Id matches the animal's IdBox; yields null when there is no
		/// animal or no matching box.
		/// </summary>
		public string BoxNo => Global.Boxes.FirstOrDefault(x => x.Id == Item.Animal?.IdBox)?.ToString();
		public IList<CureScheme> Schemes { get => _schemes; set => SetProperty(ref _schemes, value, ()=> Schemes); }
		/// <summary>
		/// SetSchema runs on every assignment, even of the same scheme, so each assignment clears
		/// the item list.
		/// </summary>
		public CureScheme SelectedSchema { get => _selectedSchema; set { SetProperty(ref _selectedSchema, value, ()=> SelectedSchema); SetSchema(); } }
		/// <summary>
		/// Any scheme change discards the listed items and draws a fresh number for the current
		/// Date and the scheme's number type; a new treatment gets one empty item. A null scheme
		/// blanks prefix and number.
		/// </summary>
		void SetSchema()
		{
			Items?.Clear();
			if (SelectedSchema != null)
			{
				NumberPrefix = SelectedSchema.NumberPrefix;
				Number = _eventsService.GetNextCureNumber(Date, SelectedSchema.NumberType, NumberPrefix, Global.CompanyId).ToShortString();
				if (Item.Id == 0)
					OnAddItem();
			}
			else
			{
				NumberPrefix = "";
				Number = "";
			}
		}
		public ObservableCollection<CureItem> Items { get => _items; set => SetProperty(ref _items, value, ()=> Items); }
		public CureItem SelectedItem { get; set; }
		public IList<User> Vets { get => Global.Users; }
		public int? IdUser1 
		{ 
			get => Item.IdUser1; 
			set
			{
				Item.IdUser1 = value;
				OnPropertyChanged(() => IdUser1);
			}
		}
		public AttachmentsViewModel Attachments { get; set; }
		public OtherDataViewModel OtherData { get; set; }

		/// <summary>
		/// Reloads the animal through the events service by its Id instead of keeping the passed
		/// object; the chained constructor has already resolved _eventsService by then.
		/// </summary>
		public AddCureViewModel(Animal animal) : this(2)
		{
			Item = new Cure
			{
				Date = DateTime.Today,
				Animal = _eventsService.GetAnimalData(animal.Id),
			};
		}
		/// <summary>
		/// Editing uses a single page, so Next is hidden and Save is offered straight away.
		/// </summary>
		public AddCureViewModel(Cure item) : this(1)
		{
			Item = item;

			NextVisible = false;
			SaveVisible = true;
		}
		/// <summary>
		/// The page count doubles as the mode flag: two pages mean a new treatment, and only then
		/// is the other-data page shown.
		/// </summary>
		private AddCureViewModel(int pages) : base(new AddCureView(), pages)
		{
			bool addMode = pages == 2;

			_configService = ServiceLocator.GetService<IConfigurationService>();
			_eventsService = ServiceLocator.GetService<IEventsService>();

			Attachments = new AttachmentsViewModel(Global.Settings.ScannerDpi, Global.Settings.ScannerQuality);
			OtherData = new OtherDataViewModel();

			ShowOtherData = addMode;

			AddItemCommand = new DelegateCommand(OnAddItem);
			DeleteItemCommand = new DelegateCommand(OnDeleteItem);

			// The number stays editable only for a new treatment and a user in role "610"; the
			// date depends on the role alone.
			DisableNumber = !Thread.CurrentPrincipal.IsInRole("610") || !addMode;
			DisableDate = !Thread.CurrentPrincipal.IsInRole("610");
		}

		protected override void OnInitialize()
		{
			Items = new ObservableCollection<CureItem>();

			Schemes = _configService.GetCureSchemes(Global.CompanyId);

			// For a new treatment with schemes [A, B(default)] this picks B, with no default it
			// picks A, and with no schemes it gets null; an edited treatment is matched by
			// Item.Schema.Id and gets null if that scheme is gone, so SetSchema blanks prefix and
			// number.
			var scheme = Item.Id == 0 ?
				Schemes.FirstOrDefault(x => x.IsDefault) ?? Schemes.FirstOrDefault() :
				Schemes.FirstOrDefault(x => x.Id == Item.Schema.Id);

			// Assigning through the property runs SetSchema, which fills prefix and number and
			// adds the first empty item to a new treatment. Items must already exist here, or that
			// item would be lost.
			SelectedSchema = scheme;

			base.OnInitialize();
		}

        protected override bool OnCanceling()
		{
			// Existing records close without a question; for a new one, answering No keeps the
			// dialog open.
			if(Item.Id != 0 || MessageBox.ShowQuestion("Czy na pewno chcesz zrezygnować z rejestracji operacji medycznej?"))
				return base.OnCanceling();
			return false;
		}

		protected override bool OnValidate(int page)
		{
			if (page == 0)
			{
				// The demo check uses the treatment's Date, not today's date.
				if (License.Current.DemoExpired(Date))
				{
					MessageBox.ShowError("Zakończył się okres demonstracyjny programu.\nNie można kontynuować operacji.");
					return false;
				}

				Validate(() => Date, x => x > DateTime.Today, "Nie można wprowadzić operacji z przyszłą datą");
				// The number predicate dereferences SelectedSchema, so it sits behind the scheme
				// check in the && chain.
				if(Validate(()=> SelectedSchema, x => x == null, "Wybierz schemat przyjęcia") &&
					Validate(() => Number, x => !global::Ellenia.Core.Services.Model.Number.IsValidNumber(x, SelectedSchema.NumberType, SelectedSchema.NumberMinLength), "Nieprawidłowy format numeru"))
				{
					if (_eventsService.Exist(new Number(Number, NumberPrefix), Global.CompanyId))
					{
						// Declining forces an error on Number with an always-true predicate;
						// accepting replaces Number with the next free one.
						if (!MessageBox.ShowQuestion("Operacja o podanym numerze już istnieje.\nCzy zmienić numer na kolejny?"))
							Validate(() => Number, x => true, "Operacja o podanym numerze już istnieje");
						else
							Number = _eventsService.GetNextCureNumber(Date, SelectedSchema.NumberType, NumberPrefix, Global.CompanyId).ToShortString();
					}
				}
			}

			if (page == 1)
			{
				Validate(() => OtherData, x => !x.RunValidation(), "Wprowadź inne dane");

				// The prompt about no checked templates appears only while SelectedPage is 2, and
				// answering No stops before the base validation.
				if (!SelectedSchema.Templates.Any(x => x.IsChecked) && SelectedPage == 2)
				{
					if (!MessageBox.ShowQuestion("Nie wybrano żadnego dokumentu do wydruku.\nCzy na pewno chcesz kontynuować?", true))
						return false;
				}
			}

			return base.OnValidate(page);
		}

        protected override bool OnSaving()
        {
            Item.Schema = SelectedSchema;
            Item.CureType = SelectedSchema.CureType;
            Item.Description = OtherData.AdditionalInfo;

			// Each item's placeholder Cure from GetNewItem is replaced by Item as the item is
			// appended to Item.Items.
			foreach(var item in Items)
			{
                item.Cure = Item;
                Item.Items.Add(item);
            }

			Item.SetIdentityData();

			if (Item.Id == 0)
			{
				// Only new records take the number from the dialog; an edited record keeps the
				// number it already has.
				Item.Number = new Number(Number, NumberPrefix);
				Item.RegDescription = "Leczenie - " + Item.Animal.ChipNo;

                var documents = new List<Document>();

                var checkedTemplates = SelectedSchema.Templates.Where(x => x.IsChecked).ToList();
                if (checkedTemplates.Count > 0)
                {
                    var card = new AnimalCard(Item.Animal);
                    // Generate fills the documents list with printouts of the checked templates,
                    // using animal, input, cure and item codes.
                    ReportViewer.DoPrintout(viewer =>
                        viewer
                            .AddPlainCodes(new AnimalCodes().GetItemCodes(card))
                            .AddPlainCodes(new InputCodes().GetItemCodes(card.Input))
                            .AddPlainCodes(new CureCodes().GetItemCodes(Item))
                            .AddTableCodes(new CureItemCodes().GetTableCodes(Item.Items, false))
                            .Generate(checkedTemplates, documents));
                }
                // Attachments are appended after the generated printouts, and both go to SaveEvent
                // with the schedule from OtherData.
                documents = documents.Concat(Attachments.Items).ToList();
                _eventsService.SaveEvent(Item, documents, OtherData.Schedule);
            }
			else
				_eventsService.UpdateEvent(Item);

			return base.OnSaving();
		}

        protected override void OnSelectedPageChanged()
        {
            // A new treatment keeps Next hidden and Save visible on every page change; existing
            // ones defer to the base behaviour.
            if (Item.Id == 0)
            {
                NextVisible = false;
                SaveVisible = true;
            }
            else base.OnSelectedPageChanged();
        }


        #region ItemCommand
        public DelegateCommand AddItemCommand { get; set; }
		void OnAddItem()
		{
			Items.Add(GetNewItem());
        }
		CureItem GetNewItem()
		{
			// The placeholder Cure only carries the current Date; OnSaving swaps it for the real
			// Item.
			return new CureItem { Cure = new Cure { Date = Date } };
		}
		public DelegateCommand DeleteItemCommand { get; set; }
		void OnDeleteItem()
		{
			// Removes nothing unless the command parameter is a CureItem.
			if (DeleteItemCommand.Parameter is CureItem data)
				Items.Remove(data);
		}
		#endregion

	}
}
