/*
 * Drives a screen that shows one animal's notification card: its animal data, notification,
 * events, note and single photo, with commands to add, delete, print and edit it. Typing into Id
 * does two things: it fills QueryCollection with up to seven matching animals right away, and it
 * schedules SetIdentifier to resolve the text to an animal id a little later. RefreshData then
 * loads the animal into Item, Image and AdditionalInfo and re-evaluates every command. Each edit
 * dialog that is confirmed, and each delete, writes through the events service and calls
 * RefreshData again, so Item is never patched in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Ellenia.Shelter.Services.Model;
using Microsoft.Win32;
using Ellenia.Core.Gui;
using Ellenia.Core.Gui.Extensions;
using Ellenia.Core.Gui.Model;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Gui.Reports;
using Ellenia.Core.Services.Model;
using Ellenia.Core.Services.Model.Criteria;
using Ellenia.Shelter.Gui.Helpers;
using Ellenia.Shelter.Gui.Model.Animals;
using Ellenia.Shelter.Gui.Reports;
using Ellenia.Shelter.Services.Model.Animals;
using Ellenia.Shelter.Services.Model.Events;
using Ellenia.Core.Services.Model.Config;
using MessageBox = Ellenia.Core.Gui.Model.Base.MessageBox;
using Expression = Ellenia.Core.Services.Model.Criteria.Expression;


namespace Ellenia.Shelter.Gui.Model
{
	public class NotificationCardViewModel : ModuleViewModel
	{
		private readonly IEventsService _eventsService;
		private readonly ICustomerService _customerService;
		private readonly IConfigurationService _configurationService;
		private readonly IDataViewLoader _animalLoader;

		/// <summary>
		/// Takes its services from ServiceLocator, so they must be registered first. The animal
		/// lookup loader is sorted by Name once here, and SetQueryCollection later only changes its
		/// filter. QueryCollection starts as an empty list rather than null.
		/// </summary>
		public NotificationCardViewModel()
		{
			_eventsService = ServiceLocator.GetService<IEventsService>();
			_customerService = ServiceLocator.GetService<ICustomerService>();
			_configurationService = ServiceLocator.GetService<IConfigurationService>();

			_animalLoader = _eventsService.GetDataLoader(typeof(AnimalIdentifiersView));
			_animalLoader.SetSort(Order.Asc("Name"));

			_queryCollection = new List<AnimalIdentifiersView>();

			ChangePictureCommand = new DelegateCommand(OnChangePicture, CanChangeAnimalData);
			DeletePictureCommand = new DelegateCommand(OnDeletePicture, CanChangeAnimalData);
			ChangeAnimalDataCommand = new DelegateCommand(OnChangeAnimalData, CanChangeAnimalData);
			ChangeNotificationDataCommand = new DelegateCommand(OnChangeNotificationData, CanChangeNotificationData);
			AnnotationsCommand = new DelegateCommand(OnAnnotations, CanAnnotations);
			ShowItemDetailsCommand = new DelegateCommand<Event>(OnShowItemDetails, CanShowItemDetails);
		}

		/// <summary>
		/// Adds three toolbar commands. Add is always enabled and bound to the Insert key. Delete
		/// and print are enabled only through Exists, that is, while a card is loaded.
		/// </summary>
		protected override IList<ModuleCommand> BuildCommands(IModuleCommandBuilder mcBuilder)
		{
			return
				mcBuilder.AddNewCommand(
					new DelegateCommand(OnNotify), 
					Properties.Resources.CMD_NOTIFICATIONS_ADD, 
					Properties.Resources.CMD_NOTIFICATIONS_ADD_TOOLTIP, 
					"1", 
					"add.png", 
					Key.Insert)
				.AddNewCommand(
					new DelegateCommand(OnDelete, Exists), 
					Properties.Resources.CMD_NOTIFICATIONS_DELETE, 
					Properties.Resources.CMD_NOTIFICATIONS_DELETE_TOOLTIP, 
					"1", 
					"delete.png")
				.AddNewCommand(
					new DelegateCommand(OnPrint, Exists), 
					Properties.Resources.CMD_NOTIFICATIONS_CARD_PRINT, 
					Properties.Resources.CMD_NOTIFICATIONS_CARD_PRINT_TOOLTIP, 
					"1", 
					"print.png")
				.ToList();
		}

		protected override void OnActivate()
		{
			// The card belongs to another company, so Id is cleared, and so is its animal unless
			// FilterById has asked for another one, before the refresh below.
			if (Item != null && Global.CompanyId != Item.Notification.IdCompany)
			{
				if (IdAnimal == Item.Animal.Id) IdAnimal = null;
				Id = null;
			}

			RefreshData();

			base.OnActivate();
		}

		public int? IdAnimal { get; set; }

		/// <summary>
		/// Only stores the id. The card loads on the next RefreshData, for example from OnActivate.
		/// </summary>
		public void FilterById(int animalId)
		{
			IdAnimal = animalId;
		}

		#region Properties ------------------------------------------------------

		private NotificationCard _item;
		public NotificationCard Item
		{
			get { return this._item; }
			set { SetProperty(ref _item, value, () => Item); }
		}

		private string _id;
		public string Id
		{
			get { return this._id; }
			// Each change runs the quick lookup list at once, while the full resolution into
			// IdAnimal is delayed by 500 through ActionExtensions.StartWithDelay, so every
			// keystroke schedules another SetIdentifier.
			set
			{
				SetProperty(ref _id, value, () => Id);
				SetQueryCollection(value);
				ActionExtensions.StartWithDelay(SetIdentifier, 500);
			}
		}

		private void SetQueryCollection(string value)
		{
			// The text matches a name or chip number as a prefix, or a number parsed from it; for
			// example "Bu" gives Name LIKE "Bu%".
			var filter = Expression.Or(
				Expression.Like("Name", value + "%"),
				Expression.Or(
					Expression.Like("ChipNo", value + "%"),
					Expression.Like("Number", Number.Parse(value))
				)
			);

			// The Type = 3 condition is passed next to the text filter, so both apply to the
			// lookup.
			_animalLoader.SetFilter(new ICriterion[] { filter, Expression.Eq("Type", 3) });
			// Takes the first seven rows from offset 0, in Name order.
			QueryCollection = _animalLoader.GetDataItems<AnimalIdentifiersView>(0, 7);
		}

		/// <summary>
		/// A null selection clears the card, because RefreshData turns a missing IdAnimal into Item
		/// = null.
		/// </summary>
		internal void SetAnimal(AnimalIdentifiersView identifiers)
		{
			IdAnimal = identifiers != null ? identifiers.IdAnimal : (int?)null;
			RefreshData();
		}

		private IEnumerable<AnimalIdentifiersView> _queryCollection;
		public IEnumerable<AnimalIdentifiersView> QueryCollection
		{
			get { return this._queryCollection; }
			set { SetProperty(ref _queryCollection, value, () => QueryCollection); }
		}

		private BitmapSource _image;
		public BitmapSource Image
		{
			get { return _image; }
			set
			{
				SetProperty(ref _image, value, () => Image);
				// Picture commands are re-checked on every image change, not only in
				// RefreshCommandsState.
				ChangePictureCommand.RaiseCanExecuteCommand();
				DeletePictureCommand.RaiseCanExecuteCommand();
			}
		}

		private Event _selectedEvent;
		public Event SelectedEvent
		{
			get { return this._selectedEvent; }
			set { SetProperty(ref _selectedEvent, value, () => SelectedEvent); }
		}

		private IList<AdditionalInfo> _additionalInfo;
		public IList<AdditionalInfo> AdditionalInfo
		{
			get { return this._additionalInfo; }
			set { SetProperty(ref _additionalInfo, value, () => AdditionalInfo); }
		}

		#endregion

		#region Commands --------------------------------------------------------

		public bool Exists()
		{
			return Item != null;
		}

		/// <summary>
		/// Tries the text as a notification number first, and only then as a chip number. Empty
		/// text, or text that is neither, clears IdAnimal. Every path ends in RefreshData.
		/// </summary>
		private void SetIdentifier()
		{
			if (!string.IsNullOrEmpty(Id))
			{
				var notificationNo = Number.Parse(Id);

				if (notificationNo.IsValidFormat)
				{
					IdAnimal = _eventsService.GetAnimalId(notificationNo, Global.CompanyId, true);
				}
				else if (Animal.IsValidChip(Id))
				{
					IdAnimal = _eventsService.GetAnimalId(Id, Global.CompanyId);
				}
				else
				{
					IdAnimal = null;
				}
			}
			else
			{
				IdAnimal = null;
			}

			RefreshData();
		}

		/// <summary>
		/// Item and Image are always set or cleared together: both become null when there is no
		/// IdAnimal or when the service returns no animal.
		/// </summary>
		protected virtual void RefreshData()
		{
			if (!IdAnimal.HasValue)
			{
				Item = null;
				Image = null;
			}
			else
			{
				var animal = _eventsService.GetAnimalData(IdAnimal.Value);

				if (animal != null)
				{
					Item = new NotificationCard(animal);
					Image = GetPicture(animal.IdPicture);
				}
				else
				{
					Item = null;
					Image = null;
				}
			}

			// Writes the backing field through SetProperty instead of the Id setter. Going through
			// the setter would start a new lookup and a delayed SetIdentifier, which calls
			// RefreshData again, and so on without end.
			if (Item != null) SetProperty(ref _id, Item.Notification.Number.ToString(), () => Id);
	
			// Holds a single entry built from the animal's note and the card's Modified value, or
			// null when there is no card.
			AdditionalInfo = Item == null ? null : new List<AdditionalInfo> { 
				new AdditionalInfo { Description = Item.Animal.Note, Modified = Item.Modified }
			};

			// Runs last so that every CanExecute sees the new Item.
			RefreshCommandsState();
		}

		/// <summary>
		/// Returns null when the animal has no picture id or the service finds no picture for it;
		/// otherwise it decodes the stored bytes.
		/// </summary>
		private BitmapImage GetPicture(int? idPicture)
		{
			if (idPicture.HasValue)
			{
				var picture = _eventsService.GetAnimalPicture(idPicture.Value);
				if (picture == null)
					return null;

				var image = new BitmapImage();
				image.LoadFrom(picture.Data);
				return image;
			}

			return null;
		}

		private void OnNotify()
		{
			// Setting Id to the new number, built from Number and NumberPrefix, goes through the
			// setter, so the new card appears only after the delayed SetIdentifier runs.
			var viewModel = new AddNotificationViewModel();
			if (viewModel.Show())
				Id = new Number(viewModel.Number, viewModel.NumberPrefix).ToString();
		}

		private void OnDeleteLast()
		{
			var lastEvent = Item.Animal.Events.Last();
			if (lastEvent is Input && Item.Animal.Events.Count == 1)
			{
				MessageBox.ShowMessage(string.Format(
					"Ostatnio wykonano operację: \n'{0}'\n\nOperację tę możesz usunąć wyłącznie poprzez \n całkowite usunięcie danych zgłoszenia.", 
					lastEvent), false);
				return;
			}

			if (!MessageBox.ShowQuestion(string.Format(
				"Ostatnio wykonano operację: \n'{0}'\n\nCzy na pewno chcesz kontynuować?", 
				lastEvent), 
				true, false)) return;

			_eventsService.DeleteEvent(lastEvent.Id, PrincipalHelper.Identity.Name);

			RefreshData();
		}

		/// <summary>
		/// Deletes the whole animal with all related data after a confirmation, refreshes the card,
		/// and then asks the main window to refresh its balance.
		/// </summary>
		private void OnDelete()
		{
			if (MessageBox.ShowQuestion(
				"Usuwasz dane zgłoszenia " + Item.Animal.Name + ".\n\nOperacja ta związana jest z usunięciem wszystkich powiązanych danych. \n\nCzy na pewno chcesz kontynuować?", 
				true, true))
			{
				_eventsService.DeleteAnimal(Item.Animal.Id, PrincipalHelper.Identity.Name);
				RefreshData();
				MainWindowModel.Current.RefreshBalance();
			}
		}

		private void OnPrint()
		{
			// Fills the report with plain codes from the card and its notification, plus a table
			// of all the animal's events.
			ReportViewer.DoPrintout(
				"Czy na pewno chcesz wydrukować kartę zgłoszenia?", 
				viewer => viewer
					.AddPlainCodes(new AnimalNCodes().GetItemCodes(Item))
					.AddPlainCodes(new NotificationCodes().GetItemCodes(Item.Notification))
					.AddTableCodes(new EventCodes(EventCodes.ALL_EVENTS).GetTableCodes(Item.Animal.Events, false))
					.Generate("Karta zwierzęcia"));
		}

		public DelegateCommand AnnotationsCommand { get; private set; }
		/// <summary>
		/// Needs a loaded card and the role "14" on the current thread principal.
		/// </summary>
		private bool CanAnnotations() { return Exists() && Thread.CurrentPrincipal.IsInRole("14"); }
		private void OnAnnotations()
		{
			// The dialog starts with the current note. The note is saved and the card reloaded
			// only if the dialog is confirmed.
			var viewModel = new AnnotationViewModel { Description = Item.Animal.Note };
			if (viewModel.Show())
			{
				_eventsService.UpdateAnnotations(Item.Animal.Id, viewModel.Description, PrincipalHelper.Identity.Name);
				RefreshData();
			}
		}

		public DelegateCommand ChangePictureCommand { get; private set; }
		/// <summary>
		/// A null result from the picker leaves both the shown image and the stored one as they
		/// are. Otherwise the image is shown before the save call is made.
		/// </summary>
		private void OnChangePicture()
		{
			var picture = PicturesHelper.GetPicture(null);
			if (picture != null)
			{
				Image = picture.Image;
				var data = new AnimalPicture { IdAnimal = Item.Animal.Id, Data = picture.Data };

				// A report has one photo, in the first slot (0), both here and when it is deleted.
				_eventsService.UpdateAnimalPicture(data, 0, PrincipalHelper.Identity.Name);
			}
		}

		public DelegateCommand DeletePictureCommand { get; private set; }
		/// <summary>
		/// Removes slot 0, the same slot OnChangePicture writes, and clears the image without
		/// reloading the card.
		/// </summary>
		private void OnDeletePicture()
		{
			_eventsService.DeleteAnimalPicture(Item.Animal.Id, 0, PrincipalHelper.Identity.Name);
			Image = null;
		}

		/// <summary>
		/// Opens the viewer only when an image is loaded.
		/// </summary>
		public void OnShowPicture()
		{
			if (Image != null)
			{
				var viewModel = new AnimalPictureViewModel();
				viewModel.Show(Image);
			}
		}

		public DelegateCommand ChangeAnimalDataCommand { get; private set; }
		/// <summary>
		/// Also serves as CanExecute for both picture commands, so pictures follow the same role
		/// "1" rule as animal data.
		/// </summary>
		private bool CanChangeAnimalData() { return Exists() && Thread.CurrentPrincipal.IsInRole("1"); }
		private void OnChangeAnimalData()
		{
			var viewModel = new AnimalDataViewModel(Item.Animal.Id);
			if (viewModel.Show())
			{
				RefreshData();
			}
		}

		public DelegateCommand ChangeNotificationDataCommand { get; private set; }
		private bool CanChangeNotificationData() { return Exists() && Thread.CurrentPrincipal.IsInRole("1"); }
		private void OnChangeNotificationData()
		{
			var viewModel = new EditNotificationViewModel(Item.Animal.Id);
			if (viewModel.Show())
			{
				RefreshData();
			}
		}

		public DelegateCommand<Event> ShowItemDetailsCommand { get; private set; }
		/// <summary>
		/// Always enabled; OnShowItemDetails decides for itself whether anything is printed.
		/// </summary>
		private bool CanShowItemDetails(Event item)
		{
			return true;
		}

		private void OnShowItemDetails(Event item)
		{
			// A null document code means there is nothing to print. Otherwise the report uses one
			// template with that name and one copy, an empty document list, and codes from the
			// card and notification only, without the events table.
			var documentCode = ViewerHelper.ShowDocument(item);
			if (documentCode != null)
			{
				var documents = new List<Document>();
				var templates = new List<Template> { new Template { Name = documentCode, Copies = 1, IsChecked = true } };

				ReportViewer.DoPrintout(viewer => viewer
					.AddPlainCodes(new AnimalNCodes().GetItemCodes(Item))
					.AddPlainCodes(new NotificationCodes().GetItemCodes(Item.Notification))
					.Generate(templates, documents));
			}
		}

		#endregion

		/// <summary>
		/// Re-evaluates all six card commands, then lets the base class refresh its own, which
		/// include the toolbar delete and print commands that depend on Exists.
		/// </summary>
		public override void RefreshCommandsState()
		{
			ChangePictureCommand.RaiseCanExecuteCommand();
			DeletePictureCommand.RaiseCanExecuteCommand();
			ChangeAnimalDataCommand.RaiseCanExecuteCommand();
			ChangeNotificationDataCommand.RaiseCanExecuteCommand();
			AnnotationsCommand.RaiseCanExecuteCommand();
			ShowItemDetailsCommand.RaiseCanExecuteCommand();
			base.RefreshCommandsState();
		}
	}
}
