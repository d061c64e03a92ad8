/*
 * Backs the animal card screen: it finds one animal from typed text, loads its data and up to two
 * pictures, and exposes commands that add, edit, delete, print or export the animal's events.
 * Typing into Id runs a quick search for suggestions and, after a delay, resolves the text to
 * IdAnimal. IdAnimal is the single key that RefreshData reads to rebuild Item, Image,
 * AdditionalInfo and the command states. Almost every dialog or delete action ends with
 * RefreshData, so the card always shows what the events service now holds. SelectedPage and
 * SelectedEvent decide which tab-specific add, edit, print and export actions apply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Ellenia.Core.Gui;
using Ellenia.Core.Gui.Extensions;
using Ellenia.Core.Gui.Helpers;
using Ellenia.Core.Gui.Model;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Gui.Reports;
using Ellenia.Core.Services.Model;
using Ellenia.Core.Services.Model.Criteria;
using Ellenia.Core.Services.Model.Config;
using Ellenia.Shelter.Gui.Helpers;
using Ellenia.Shelter.Gui.Model.Animals;
using Ellenia.Shelter.Gui.Properties;
using Ellenia.Shelter.Gui.Reports;
using Ellenia.Shelter.Services.Model;
using Ellenia.Shelter.Services.Model.Animals;
using Ellenia.Shelter.Services.Model.Events;
using MessageBox = Ellenia.Core.Gui.Model.Base.MessageBox;

namespace Ellenia.Shelter.Gui.Model
{
	public class AnimalCardViewModel : ModuleViewModel
	{
		private readonly IEventsService _eventsService;
		private readonly IConfigurationService _configurationService;
		/// <summary>
		/// Loader for the AnimalIdentifiersView rows used by the search suggestions;
		/// SetQueryCollection resets its filter on every keystroke.
		/// </summary>
		private readonly IDataViewLoader _animalLoader;
		private AnimalCard _item;
		private string _id;
		private IEnumerable<AnimalIdentifiersView> _queryCollection;
		/// <summary>
		/// Which picture slot is shown: 0 is the first picture (Item.Picture), any other value is
		/// the second (Item.Picture2).
		/// </summary>
		private int _pictureNo;
		private BitmapSource _image;
		private Event _selectedEvent;
		private int _selectedPage;
		private IList<AdditionalInfo> _additionalInfo;

		public AnimalCardViewModel()
		{
			_eventsService = ServiceLocator.GetService<IEventsService>();
			_configurationService = ServiceLocator.GetService<IConfigurationService>();
			_animalLoader = _eventsService.GetDataLoader(typeof(AnimalIdentifiersView));
			_queryCollection = new List<AnimalIdentifiersView>();

			// Both picture commands share CanChangeAnimalData with ChangeAnimalDataCommand, so all
			// three are enabled or disabled together.
			ChangePictureCommand = new DelegateCommand(OnChangePicture, CanChangeAnimalData);
			DeletePictureCommand = new DelegateCommand(OnDeletePicture, CanChangeAnimalData);
			ChangeAnimalDataCommand = new DelegateCommand(OnChangeAnimalData, CanChangeAnimalData);
			ChangeInputDataCommand = new DelegateCommand(OnChangeInputData, CanChangeInputData);
			ChangeOutputDataCommand = new DelegateCommand(OnChangeOutputData, CanChangeOutputData);
			AnnotationsCommand = new DelegateCommand(OnAnnotations, CanAnnotations);
			DeleteItemCommand = new DelegateCommand<Event>(OnDeleteItem, CanDeleteItem);
			DeleteAllCommand = new DelegateCommand(OnDeleteAll, CanDeleteAll);
			AddItemCommand = new DelegateCommand(OnAddItem, CanAddItem);
			EditItemCommand = new DelegateCommand<Event>(OnEditItem, CanEditItem);
			ShowItemDetailsCommand = new DelegateCommand<Event>(OnShowItemDetails, CanShowItemDetails);
			PrintItemsCommand = new DelegateCommand(OnPrintItems, CanPrintItems);
			ExportItemsCommand = new DelegateCommand<DataGrid>(OnExportItems, CanExportItems);
		}

		/// <summary>
		/// Module commands for the toolbar; delete, delete-last and print are enabled only while a
		/// card is loaded (Exists), and the others use their own Can* checks.
		/// </summary>
		protected override IList<ModuleCommand> BuildCommands(IModuleCommandBuilder mcBuilder)
		{
			return mcBuilder
				.AddNewCommand(new DelegateCommand(OnInput), Resources.CMD_ANIMALS_INPUT,
					Resources.CMD_ANIMALS_INPUT_TOOLTIP, "10", "add.png", Key.Insert)
				.AddNewCommand(new DelegateCommand(OnAddAgain, CanAddAgain), Resources.CMD_ANIMALS_ADD_AGAIN,
					Resources.CMD_ANIMALS_ADD_AGAIN_TOOLTIP, "10", "add_again.png")
				.AddNewCommand(new DelegateCommand(OnWeighting, CanWeighting), Resources.CMD_ANIMALS_WEIGHTING,
					Resources.CMD_ANIMALS_WEIGHTING_TOOLTIP, "25", "balance.png")
				.AddNewCommand(new DelegateCommand(OnVaccination, CanVaccination), Resources.CMD_ANIMALS_VACCINATION,
					Resources.CMD_ANIMALS_VACCINATION_TOOLTIP, "11", "vaccination.png")
				.AddNewCommand(new DelegateCommand(OnCure, CanCure), Resources.CMD_ANIMALS_CURE,
					Resources.CMD_ANIMALS_CURE_TOOLTIP, "12", "cure.png")
				.AddNewCommand(new DelegateCommand(OnChangeBox, CanChangeBox), Resources.CMD_ANIMALS_CHANGE_BOX,
					Resources.CMD_ANIMALS_CHANGE_BOX_TOOLTIP, "16", "change_box.png")
				.AddNewCommand(new DelegateCommand(OnWalk, CanWalk), Resources.CMD_ANIMALS_ADD_WALK,
					Resources.CMD_ANIMALS_ADD_WALK_TOOLTIP, "24", "walk.png")
				.AddNewCommand(new DelegateCommand(OnOutput, CanOutput), Resources.CMD_ANIMALS_OUTPUT,
					Resources.CMD_ANIMALS_OUTPUT_TOOLTIP, "17", "issue.png")
				.AddNewCommand(new DelegateCommand(OnInspection, CanInspection), Resources.CMD_ANIMALS_INSPECTION,
					Resources.CMD_ANIMALS_INSPECTION_TOOLTIP, "13", "inspection.png")
				.AddNewCommand(new DelegateCommand(OnDeleteLast, Exists), Resources.CMD_ANIMALS_DELETE_LAST,
					Resources.CMD_ANIMALS_DELETE_LAST_TOOLTIP, "19", "delete.png")
				.AddNewCommand(new DelegateCommand(OnDelete, Exists), Resources.CMD_ANIMALS_DELETE,
					Resources.CMD_ANIMALS_DELETE_TOOLTIP, "18", "delete.png")
				.AddNewCommand(new DelegateCommand(OnPrint, Exists), Resources.CMD_ANIMALS_CARD_PRINT,
					Resources.CMD_ANIMALS_CARD_PRINT_TOOLTIP, "20", "print.png")
				.ToList();
		}

		protected override void OnActivate()
		{
			// Reset animal if company has been changed (an animal asked for by FilterById stays)
			if (Item != null && Global.CompanyId != Item.Input.IdCompany)
			{
				if (IdAnimal == Item.Animal.Id) IdAnimal = null;
				// Going through the Id setter also runs the search with null and schedules
				// SetIdentifier.
				Id = null;
			}

			// Reloads on each activation so changes made in other modules show up.
			RefreshData();

			base.OnActivate();
		}

		public IList<User> UsersAndVolunteers => Global.UsersAndVolunteers;

		public int? IdAnimal { get; set; }

		public void FilterById(int animalId)
		{
			IdAnimal = animalId;
		}

		/// <summary>
		/// IsItem and AgeCaption both derive from Item, so their change notifications are raised
		/// with it.
		/// </summary>
		public AnimalCard Item
		{
			get => _item;
			set
			{
				SetProperty(ref _item, value, () => Item);
				OnPropertyChanged(() => IsItem);
				OnPropertyChanged(() => AgeCaption);
			}
		}

		/// <summary>
		/// Text typed by the user; it is also written back by RefreshData with the loaded animal's
		/// number.
		/// </summary>
		public string Id
		{
			get => _id;
			set
			{
				SetProperty(ref _id, value, () => Id);

				// Suggestions are refreshed at once, while the lookup that changes the displayed
				// animal runs only after the delay below.
				SetQueryCollection(value);

				// Set animal Id with a delay
				new Action(SetIdentifier).StartWithDelay(500);
			}
		}

		/// <summary>
		/// Builds an OR filter over three fields plus a fixed Type == 1 condition: for input "Bu"
		/// it matches a parsed number, Name starting with "Bu" or ChipNo starting with "Bu".
		/// </summary>
		private void SetQueryCollection(string value)
		{
			// Set criteria for collection
			ICriterion c = Expression.Or(Expression.Like("Number", Core.Services.Model.Number.Parse(value)), Expression.Or(Expression.Like("Name", value + "%"), Expression.Like("ChipNo", value + "%")));
			_animalLoader.SetFilter(new[] { c, Expression.Eq("Type", 1) });

			// Get collection
			QueryCollection = _animalLoader.GetDataItems<AnimalIdentifiersView>(0, 7).OrderBy(x => x.Name);
		}

		/// <summary>
		/// Null identifiers clear IdAnimal, which makes RefreshData empty the card.
		/// </summary>
		internal void SetAnimal(AnimalIdentifiersView identifiers)
		{
			IdAnimal = identifiers?.IdAnimal;

			// Refresh data
			RefreshData();
		}

		public IEnumerable<AnimalIdentifiersView> QueryCollection
		{
			get => _queryCollection;
			set => SetProperty(ref _queryCollection, value, () => QueryCollection);
		}

		public int PictureNo
		{
			get => _pictureNo;
			// Reads Item without a null check, so this setter expects a loaded card.
			set
			{
				SetProperty(ref _pictureNo, value, () => PictureNo);

				// 0 selects the first picture; any other number selects the second. A missing
				// picture gives a null image, not an error.
				byte[] data = value == 0 ? Item.Picture?.Data : Item.Picture2?.Data;

				if (data != null)
				{
					BitmapImage image = new BitmapImage();
					image.LoadFrom(data);
					Image = image;
				}
				else
				{
					Image = null;
				}
			}
		}

		public BitmapSource Image
		{
			get => _image;
			set
			{
				SetProperty(ref _image, value, () => Image);

				// The picture commands are re-queried whenever the shown image changes.
				ChangePictureCommand.RaiseCanExecuteCommand();
				DeletePictureCommand.RaiseCanExecuteCommand();
			}
		}

		public Event SelectedEvent
		{
			get => _selectedEvent;
			set
			{
				SetProperty(ref _selectedEvent, value, () => SelectedEvent);
				RefreshCommandsState();
			}
		}
		/// <summary>
		/// Pages 0 to 5 are, as used in the switches below: inputs/outputs and inspections, box
		/// changes, weighing, vaccinations, cures and walks.
		/// </summary>
		public int SelectedPage
		{
			get => _selectedPage;
			set
			{
				// Clears the selection before switching so an event from the previous tab cannot
				// be edited or deleted from the new one.
				SelectedEvent = null;
				SetProperty(ref _selectedPage, value, () => SelectedPage);
				RefreshCommandsState();
			}
		}

		public IList<AdditionalInfo> AdditionalInfo
		{
			get => _additionalInfo;
			set => SetProperty(ref _additionalInfo, value, () => AdditionalInfo);
		}

		public bool Exists()
		{
			return IsItem;
		}

		public bool IsItem => Item != null;

		/// <summary>
		/// The caption changes once the card has an Output, because the age is then shown for the
		/// moment of release.
		/// </summary>
		public string AgeCaption => Item?.Output == null ? "Wiek" : "Wiek w chwili wydania";

		/// <summary>
		/// Resolves Id in a fixed order: a validly formatted number first, then a valid chip
		/// string; anything else, or empty text, clears IdAnimal. Both lookups are limited to
		/// Global.CompanyId.
		/// </summary>
		private void SetIdentifier()
		{
			if (!string.IsNullOrEmpty(Id))
			{
				var number = Core.Services.Model.Number.Parse(Id);
				if (number.IsValidFormat)
				{
					IdAnimal = _eventsService.GetAnimalId(number, Global.CompanyId);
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

			// Refresh data
			RefreshData();
		}

		/// <summary>
		/// Rebuilds the whole card from IdAnimal: no id or no animal found clears Item and Image,
		/// otherwise the animal and both pictures are fetched and wrapped in a new AnimalCard.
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
				Animal animal = _eventsService.GetAnimalData(IdAnimal.Value);

				if (animal != null)
				{
					AnimalPicture picture = animal.IdPicture.HasValue
						? _eventsService.GetAnimalPicture(animal.IdPicture.Value)
						: null;

					AnimalPicture picture2 = animal.IdPicture2.HasValue
						? _eventsService.GetAnimalPicture(animal.IdPicture2.Value)
						: null;

					// Written to the field, not the property, because the PictureNo setter would
					// read the old Item. It prefers the first picture: if only picture2 exists,
					// _pictureNo becomes 1 and picture2 is shown. If neither exists, it is 1 and
					// Image ends up null.
					_pictureNo = picture == null ? 1 : 0;

					Item = new AnimalCard(animal, picture, picture2);
					Image = PictureNo == 0 ? LoadPicture(picture) : LoadPicture(picture2);
				}
				else
				{
					Item = null;
					Image = null;
				}
			}

			// Find animal
			if (Item != null)
			{
				// Sets the field via SetProperty, so the Id setter's search and delayed
				// SetIdentifier do not run and cannot loop back into RefreshData.
				SetProperty(ref _id, Item.Input.Number.ToString(), () => Id);
			}
			// The animal's note and modification time are wrapped as a one-element list for the
			// additional info panel.
			AdditionalInfo = Item == null ? null : new List<AdditionalInfo> { new AdditionalInfo { Description = Item.Animal.Note, Modified = Item.Modified } };

			RefreshCommandsState();
		}

		private BitmapImage LoadPicture(AnimalPicture animalPicture)
		{
			if (animalPicture == null)
			{
				return null;
			}
			BitmapImage image = new BitmapImage();
			image.LoadFrom(animalPicture.Data);
			return image;
		}

		/// <summary>
		/// After a new intake the dialog's number is put into Id, which triggers the delayed lookup
		/// and loads the new animal.
		/// </summary>
		private void OnInput()
		{
			AddInputViewModel viewModel = new AddInputViewModel();
			if (viewModel.Show())
			{
				Id = viewModel.GetNumber().ToString();
			}
		}

		/// <summary>
		/// Re-admission is offered only for an animal that has already been released (has an
		/// Output).
		/// </summary>
		private bool CanAddAgain()
		{
			return Exists() && Item.Output != null;
		}

		private void OnAddAgain()
		{
			AddInputViewModel viewModel = new AddInputViewModel();
			// Passes the current animal id so the new intake is attached to the existing animal,
			// then selects it by its new number.
			if (viewModel.Show(null, Item.Animal.Id))
			{
				Id = viewModel.GetNumber().ToString();
			}
		}

		private bool CanVaccination()
		{
			// Vaccination is allowed while the animal is in the shelter, or after release when the
			// Output has a customer; `== true` treats a null Output as false in the second test.
			return Exists() && (Item.Output == null || Item.Output?.HasCustomer == true);
		}

		private void OnVaccination()
		{
			AddVaccinationViewModel viewModel = new AddVaccinationViewModel(Item.Animal);
			if (viewModel.Show())
			{
				RefreshData();
			}
		}

		/// <summary>
		/// Cure, weighing, box change, walk and output all share the same rule: the animal must not
		/// have been released yet.
		/// </summary>
		private bool CanCure()
		{
			return Exists() && Item.Output == null;
		}

		private void OnCure()
		{
			AddCureViewModel viewModel = new AddCureViewModel(Item.Animal);
			if (viewModel.Show())
			{
				RefreshData();
			}
		}

		private bool CanWeighting()
		{
			return Exists() && Item.Output == null;
		}

		private void OnWeighting()
		{
			AddWeightingViewModel viewModel = new AddWeightingViewModel();
			if (viewModel.Show(Item.Animal.Id))
			{
				RefreshData();
			}
		}

		private bool CanChangeBox()
		{
			return Exists() && Item.Output == null;
		}

		private void OnChangeBox()
		{
			ChangeBoxViewModel viewModel = new ChangeBoxViewModel();
			if (viewModel.Show(Item.Animal.Id))
			{
				RefreshData();
			}
		}

		private bool CanWalk()
		{
			return Exists() && Item.Output == null;
		}

		private void OnWalk()
		{
			WalkViewModel viewModel = new WalkViewModel();
			if (viewModel.Show(Item.Animal.Id))
			{
				// Raises a change for UsersAndVolunteers so bindings re-read
				// Global.UsersAndVolunteers before the card is reloaded.
				OnPropertyChanged(() => UsersAndVolunteers);
				RefreshData();
			}
		}

		private bool CanOutput()
		{
			return Exists() && Item.Output == null;
		}

		private void OnOutput()
		{
			AddOutputViewModel viewModel = new AddOutputViewModel();
			if (viewModel.Show(Item.Animal.Id))
			{
				RefreshData();
			}
		}

		/// <summary>
		/// Inspections apply only after a release to a customer; a released animal whose Output has
		/// no customer cannot get one.
		/// </summary>
		private bool CanInspection()
		{
			return Exists() && Item.Output?.HasCustomer == true;
		}

		private void OnInspection()
		{
			AddInspectionViewModel viewModel = new AddInspectionViewModel();
			if (viewModel.Show(Item.Animal.Id))
			{
				RefreshData();
			}
		}

		private void OnDeleteLast()
		{
			// The newest event is taken as the last element of Animal.Events.
			Event lastEvent = Item.Animal.Events.Last();

			// A lone intake cannot be removed on its own; the user is told to delete the whole
			// animal instead.
			if (lastEvent is Input && Item.Animal.Events.Count == 1)
			{
				MessageBox.ShowMessage(
					$"Ostatnio wykonano operację: \n'{lastEvent}'\n\nOperację tę możesz usunąć wyłącznie poprzez \n całkowite usunięcie danych zwierzęcia.",
					false);
				return;
			}

			if (
				!MessageBox.ShowQuestion(
					$"Ostatnio wykonano operację: \n'{lastEvent}'\n\nCzy na pewno chcesz kontynuować?",
					true))
			{
				return;
			}

			// The current user's name is passed with each delete, as with all other service writes
			// here.
			_eventsService.DeleteEvent(lastEvent.Id, PrincipalHelper.Identity.Name);

			// Refresh data
			RefreshData();
		}

		private void OnDelete()
		{
			if (
				MessageBox.ShowQuestion(
					"Usuwasz dane zwierzęcia " + Item.Animal.Name +
					".\n\nOperacja ta związana jest z usunięciem wszystkich powiązanych danych. \n\nCzy na pewno chcesz kontynuować?",
					true, true))
			{
				// Removes the animal and all its related data; RefreshData then reloads with the
				// same IdAnimal, and the main window balance is refreshed.
				_eventsService.DeleteAnimal(Item.Animal.Id, PrincipalHelper.Identity.Name);

				// Refresh data
				RefreshData();
				MainWindowModel.Current.RefreshBalance();
			}
		}

		private void OnPrint()
		{
			PrintItems("Karta zwierzęcia", "Czy na pewno chcesz wydrukować kartę zwierzęcia?");
		}

		public DelegateCommand AnnotationsCommand { get; private set; }

		private bool CanAnnotations()
		{
			return Exists() && Thread.CurrentPrincipal.IsInRole("14");
		}

		private void OnAnnotations()
		{
			// The dialog starts from the current note, and the edited text is saved only when the
			// dialog returns true.
			AnnotationViewModel viewModel = new AnnotationViewModel { Description = Item.Animal.Note };
			if (viewModel.Show())
			{
				_eventsService.UpdateAnnotations(Item.Animal.Id, viewModel.Description, PrincipalHelper.Identity.Name);
				RefreshData();
			}
		}

		public DelegateCommand ChangePictureCommand { get; private set; }

		/// <summary>
		/// Updates the shown image and the slot chosen by PictureNo, then saves that slot through
		/// the service. The card is not reloaded, so the local AnimalCard is changed by hand to
		/// match.
		/// </summary>
		private void OnChangePicture()
		{
			PictureData pictureData = PicturesHelper.GetPicture(null);
			if (pictureData != null)
			{
				Image = pictureData.Image;
				if (PictureNo == 0)
				{
					Item.Picture = new AnimalPicture { IdAnimal = Item.Animal.Id, Data = pictureData.Data };
					_eventsService.UpdateAnimalPicture(Item.Picture, PictureNo, PrincipalHelper.Identity.Name);
				}
				else
				{
					Item.Picture2 = new AnimalPicture { IdAnimal = Item.Animal.Id, Data = pictureData.Data };
					_eventsService.UpdateAnimalPicture(Item.Picture2, PictureNo, PrincipalHelper.Identity.Name);
				}
			}
		}

		public DelegateCommand DeletePictureCommand { get; private set; }

		private void OnDeletePicture()
		{
			// The service delete runs first; the local image and picture slot are cleared only
			// after it returns.
			_eventsService.DeleteAnimalPicture(Item.Animal.Id, PictureNo, PrincipalHelper.Identity.Name);

			Image = null;
			if (PictureNo == 0)
			{
				Item.Picture = null;
			}
			else
			{
				Item.Picture2 = null;
			}
		}

		public void OnShowPicture()
		{
			if (Image != null)
			{
				var viewModel = new AnimalPictureViewModel();
				viewModel.Show(Image);
			}
		}

		public DelegateCommand ChangeAnimalDataCommand { get; private set; }

		private bool CanChangeAnimalData()
		{
			return Exists() && Thread.CurrentPrincipal.IsInRole("15");
		}

		private void OnChangeAnimalData()
		{
			AnimalDataViewModel viewModel = new AnimalDataViewModel(Item.Animal.Id);
			if (viewModel.Show())
			{
				RefreshData();
			}
		}

		public DelegateCommand ChangeInputDataCommand { get; private set; }

		private bool CanChangeInputData()
		{
			return Exists() && Thread.CurrentPrincipal.IsInRole("15");
		}

		private void OnChangeInputData()
		{
			// The input to edit comes from freshly loaded animal data, not from Item, and is the
			// last Input event (null if none).
			EditInputViewModel viewModel = new EditInputViewModel(_eventsService.GetAnimalData(Item.Animal.Id).Events.OfType<Input>().LastOrDefault());
			if (viewModel.Show())
			{
				RefreshData();
			}
		}

		public DelegateCommand ChangeOutputDataCommand { get; private set; }

		private bool CanChangeOutputData()
		{
			return Exists() && Thread.CurrentPrincipal.IsInRole("15");
		}

		private void OnChangeOutputData()
		{
			EditOutputViewModel viewModel = new EditOutputViewModel(_eventsService.GetAnimalData(Item.Animal.Id).Events.OfType<Output>().LastOrDefault());
			if (viewModel.Show())
			{
				RefreshData();
			}
		}

		public DelegateCommand<Event> ShowItemDetailsCommand { get; private set; }

		/// <summary>
		/// The parameter is ignored; the check uses SelectedEvent and rules out box changes and
		/// walks.
		/// </summary>
		private bool CanShowItemDetails(Event item)
		{
			return SelectedEvent != null &&
				   !(SelectedEvent is ChangeBox) &&
				   !(SelectedEvent is Walk);
		}

		public void OnShowItemDetails(Event item)
		{
			// Event arg can be null if method is called via SelectedEvent property
			if (item == null)
			{
				item = SelectedEvent;
			}

			// ViewerHelper.ShowDocument returns the template name for this event, or null, in
			// which case nothing is printed.
			string template = ViewerHelper.ShowDocument(item);
			if (template != null)
			{
				IList<Template> templates = new List<Template> { new Template { Name = template, Copies = 1, IsChecked = true } };
				IList<Document> documents = new List<Document>();

				// Keeps only events up to the selected one, by date and by id within a date, so the
				// printout describes the animal's state at that event. A later intake or release
				// does not leak into it.
				IList<Event> eventsUpToItem = Item.Animal.Events.Where(x => x.Date < item.Date || (x.Date == item.Date && x.Id <= item.Id)).ToList();
				Input input = eventsUpToItem.OfType<Input>().LastOrDefault();
				Output output = eventsUpToItem.OfType<Output>().LastOrDefault();

				// Output is taken into account only if it follows the input
				if (input == null || output == null ||
					!(output.Date > input.Date || (output.Date == input.Date && output.Id > input.Id)))
				{
					output = null;
				}

				ReportViewer.DoPrintout(viewer =>
				{
					viewer
						.AddPlainCodes(new AnimalCodes().GetItemCodes(Item))
						.AddPlainCodes(new InputCodes().GetItemCodes(input));

					if (output != null)
					{
						viewer.AddPlainCodes(new OutputCodes().GetItemCodes(output));
					}

					// Event-specific codes are added by type; a cure also adds a table of its
					// items.
					if (item is Vaccination)
					{
						viewer.AddPlainCodes(new VaccinationCodes().GetItemCodes(item as Vaccination));
					}
					else if (item is Inspection)
					{
						viewer.AddPlainCodes(new InspectionCodes().GetItemCodes(item as Inspection));
					}
					else if (item is Cure)
					{
						viewer
							.AddPlainCodes(new CureCodes().GetItemCodes(item as Cure))
							.AddTableCodes(new CureItemCodes().GetTableCodes((item as Cure).Items, false));
					}
					else if (item is Walk)
					{
						viewer.AddPlainCodes(new WalkCodes().GetItemCodes(item as Walk));
					}

					// Templates holds one checked copy of the chosen template; documents starts
					// empty and is passed to Generate.
					viewer.Generate(templates, documents);
				}, null);
			}
		}

		public DelegateCommand<Event> DeleteItemCommand { get; private set; }

		public void OnDeleteItem(Event item)
		{
			// Same rule as OnDeleteLast: a sole Input can only go by deleting the whole animal.
			if (item is Input && Item.Animal.Events.Count == 1)
			{
				MessageBox.ShowMessage(
					$"Wybrałeś operację: \n'{item}'\n\nOperację tę możesz usunąć wyłącznie poprzez \n całkowite usunięcie danych zwierzęcia.",
					false);
				return;
			}

			if (
				!MessageBox.ShowQuestion(
					$"Usuwasz operację: \n'{item}'\n\nCzy na pewno chcesz kontynuować?",
					true))
			{
				return;
			}

			_eventsService.DeleteEvent(item.Id, PrincipalHelper.Identity.Name);

			// Refresh data
			RefreshData();
		}

		/// <summary>
		/// The parameter is ignored; deletion needs a selected event and role "23".
		/// </summary>
		public bool CanDeleteItem(Event item)
		{
			return SelectedEvent != null &&
				   Thread.CurrentPrincipal.IsInRole("23");
		}

		public DelegateCommand DeleteAllCommand { get; private set; }

		public void OnDeleteAll()
		{
			// The third argument becomes true when the card has no Output, or when there is no
			// card at all.
			if (
				!MessageBox.ShowQuestion(
					"Usuwasz wszystkie pozycje wyprowadzeń zwierząt.\n\nCzy na pewno chcesz kontynuować?",
					true, Item?.Output == null))
			{
				return;
			}

			// Collects the ids of every walk on the card and removes them in a single DeleteEvents
			// call.
			List<int> idCollection = Item.Walks.Select(x => x.Id).ToList();
			_eventsService.DeleteEvents(idCollection, PrincipalHelper.Identity.Name);

			// Refresh data
			RefreshData();
		}

		public bool CanDeleteAll()
		{
			return Item != null && Item.Walks.Any() &&
				   Thread.CurrentPrincipal.IsInRole("23");
		}

		public DelegateCommand AddItemCommand { get; private set; }

		/// <summary>
		/// Adds an event of the type that matches the current tab. On page 0 it adds an inspection
		/// when that is allowed, otherwise an output; the order matches CanAddItem.
		/// </summary>
		public void OnAddItem()
		{
			switch (SelectedPage)
			{
				case 0:
					if (CanInspection())
					{
						OnInspection();
					}
					else
					{
						OnOutput();
					}
					break;
				case 1:
					OnChangeBox();
					break;
				case 2:
					OnWeighting();
					break;
				case 3:
					OnVaccination();
					break;
				case 4:
					OnCure();
					break;
				case 5:
					OnWalk();
					break;
			}
		}

		public bool CanAddItem()
		{
			switch (SelectedPage)
			{
				case 0:
					return CanInspection() || CanOutput();
				case 1:
					return CanChangeBox();
				case 2:
					return CanWeighting();
				case 3:
					return CanVaccination();
				case 4:
					return CanCure();
				case 5:
					return CanWalk();
			}
			return false;
		}

		public DelegateCommand<Event> EditItemCommand { get; private set; }

		/// <summary>
		/// Opens the edit dialog that matches the event's runtime type and reloads only when the
		/// dialog reports a change. Types not listed fall through with no action.
		/// </summary>
		public void OnEditItem(Event item)
		{
			if (item is Input inputEvent)
			{
				EditInputViewModel viewModel = new EditInputViewModel(inputEvent);
				if (viewModel.Show())
				{
					RefreshData();
				}
			}
			else if (item is Output outputEvent)
			{
				EditOutputViewModel viewModel = new EditOutputViewModel(outputEvent);
				if (viewModel.Show())
				{
					RefreshData();
				}
			}
			else if (item is ChangeBox changeBoxEvent)
			{
				ChangeBoxViewModel viewModel = new ChangeBoxViewModel();
				if (viewModel.Show(changeBoxEvent))
				{
					RefreshData();
				}
			}
			else if (item is Weighting weightingEvent)
			{
				AddWeightingViewModel viewModel = new AddWeightingViewModel();
				if (viewModel.Show(weightingEvent))
				{
					RefreshData();
				}
			}
			else if (item is Vaccination vaccinationEvent)
			{
				AddVaccinationViewModel viewModel = new AddVaccinationViewModel(vaccinationEvent);
				if (viewModel.Show())
				{
					RefreshData();
				}
			}
			else if (item is Cure cureEvent)
			{
				AddCureViewModel viewModel = new AddCureViewModel(cureEvent);
				if (viewModel.Show())
				{
					RefreshData();
				}
			}
			else if (item is Walk walkEvent)
			{
				WalkViewModel viewModel = new WalkViewModel();
				if (viewModel.Show(walkEvent))
				{
					RefreshData();
				}
			}
		}

		/// <summary>
		/// The role checked for each event type is the same string passed for that type's command
		/// in BuildCommands, for example "16" for box changes. A null selection, or any other type,
		/// yields false.
		/// </summary>
		public bool CanEditItem(Event item)
		{
			if (SelectedEvent is Input)
			{
				return Thread.CurrentPrincipal.IsInRole("10");
			}

			if (SelectedEvent is Output)
			{
				return Thread.CurrentPrincipal.IsInRole("17");
			}

			if (SelectedEvent is Inspection)
			{
				return Thread.CurrentPrincipal.IsInRole("13");
			}

			if (SelectedEvent is ChangeBox)
			{
				return Thread.CurrentPrincipal.IsInRole("16");
			}

			if (SelectedEvent is Weighting)
			{
				return Thread.CurrentPrincipal.IsInRole("25");
			}

			if (SelectedEvent is Vaccination)
			{
				return Thread.CurrentPrincipal.IsInRole("11");
			}

			if (SelectedEvent is Cure)
			{
				return Thread.CurrentPrincipal.IsInRole("12");
			}

			return SelectedEvent is Walk && Thread.CurrentPrincipal.IsInRole("24");
		}

		public DelegateCommand PrintItemsCommand { get; private set; }

		/// <summary>
		/// Print and export are enabled only when the current tab's list is non-empty; page 0 uses
		/// Item.Events.
		/// </summary>
		private bool CanPrintItems()
		{
			if (Item == null)
			{
				return false;
			}

			switch (SelectedPage)
			{
				case 0:
					return Item.Events.Any();
				case 1:
					return Item.ChangeBoxes.Any();
				case 2:
					return Item.Weighting.Any();
				case 3:
					return Item.Vaccinations.Any();
				case 4:
					return Item.Cures.Any();
				case 5:
					return Item.Walks.Any();
			}
			return false;
		}

		private void OnPrintItems()
		{
			switch (SelectedPage)
			{
				case 0:
					PrintItems("Karta zwierzęcia - przyjęcia, wydania", "Czy na pewno chcesz wydrukować listę przyjęć i wydań zwierzęcia?");
					break;
				case 1:
					PrintItems("Karta zwierzęcia - zmiany boksów", "Czy na pewno chcesz wydrukować listę zmian boksów zwierzęcia?");
					break;
				case 2:
					PrintItems("Karta zwierzęcia - ważenie", "Czy na pewno chcesz wydrukować listę ważenia zwierzęcia?");
					break;
				case 3:
					PrintItems("Karta zwierzęcia - szczepienia", "Czy na pewno chcesz wydrukować listę szczepień zwierzęcia?");
					break;
				case 4:
					PrintItems("Karta zwierzęcia - leczenie", "Czy na pewno chcesz wydrukować listę leczenia zwierzęcia?");
					break;
				case 5:
					PrintItems("Karta zwierzęcia - wyprowadzenia", "Czy na pewno chcesz wydrukować listę wyprowadzeń zwierzęcia?");
					break;
			}
		}

		public DelegateCommand<DataGrid> ExportItemsCommand { get; private set; }

		private bool CanExportItems(DataGrid dataGrid)
		{
			return CanPrintItems();
		}

		private void OnExportItems(DataGrid dataGrid)
		{
			switch (SelectedPage)
			{
				case 0:
					ExportItems(dataGrid, "Karta zwierzęcia - przyjęcia, wydania", "Czy na pewno chcesz wyeksportować listę przyjęć i wydań zwierzęcia?");
					break;
				case 1:
					ExportItems(dataGrid, "Karta zwierzęcia - zmiany boksów", "Czy na pewno chcesz wyeksportować listę zmian boksów zwierzęcia?");
					break;
				case 2:
					ExportItems(dataGrid, "Karta zwierzęcia - ważenie", "Czy na pewno chcesz wyeksportować listę ważenia zwierzęcia?");
					break;
				case 3:
					ExportItems(dataGrid, "Karta zwierzęcia - szczepienia", "Czy na pewno chcesz wyeksportować listę szczepień zwierzęcia?");
					break;
				case 4:
					ExportItems(dataGrid, "Karta zwierzęcia - leczenie", "Czy na pewno chcesz wyeksportować listę leczenia zwierzęcia?");
					break;
				case 5:
					ExportItems(dataGrid, "Karta zwierzęcia - wyprowadzenia", "Czy na pewno chcesz wyeksportować listę wyprowadzeń zwierzęcia?");
					break;
			}
		}

		/// <summary>
		/// Called from the SelectedEvent and SelectedPage setters and from RefreshData, because
		/// most Can* checks read Item, SelectedEvent or SelectedPage.
		/// </summary>
		public override void RefreshCommandsState()
		{
			ChangePictureCommand.RaiseCanExecuteCommand();
			DeletePictureCommand.RaiseCanExecuteCommand();
			ChangeAnimalDataCommand.RaiseCanExecuteCommand();
			ChangeInputDataCommand.RaiseCanExecuteCommand();
			ChangeOutputDataCommand.RaiseCanExecuteCommand();
			AnnotationsCommand.RaiseCanExecuteCommand();
			ShowItemDetailsCommand.RaiseCanExecuteCommand();
			DeleteItemCommand.RaiseCanExecuteCommand();
			DeleteAllCommand.RaiseCanExecuteCommand();
			AddItemCommand.RaiseCanExecuteCommand();
			EditItemCommand.RaiseCanExecuteCommand();
			PrintItemsCommand.RaiseCanExecuteCommand();
			ExportItemsCommand.RaiseCanExecuteCommand();

			base.RefreshCommandsState();
		}

		/// <summary>
		/// Every code set and table is passed regardless of tab; the template named by the caller
		/// decides which of them appear. The title is the confirmation question passed to
		/// DoPrintout.
		/// </summary>
		private void PrintItems(string template, string title)
		{
			ReportViewer.DoPrintout(
				title,
				viewer => viewer
						.AddPlainCodes(new AnimalCodes().GetItemCodes(Item))
						.AddPlainCodes(new InputCodes().GetItemCodes(Item.Input))
						.AddPlainCodes(new OutputCodes().GetItemCodes(Item.Output))
						.AddTableCodes(new EventCodes(EventCodes.ALL_EVENTS).GetTableCodes(Item.Animal.Events, false))
						.AddTableCodes(new EventCodes(EventCodes.INPUT_OUTPUTS_EVENTS).GetTableCodes(Item.Events, false))
						.AddTableCodes(new EventCodes(EventCodes.WITHOUT_WALKS).GetTableCodes(Item.EventsWitoutWalks, false))
						.AddTableCodes(new CureCodes().GetTableCodes(Item.Cures, false))
						.AddTableCodes(new VaccinationCodes().GetTableCodes(Item.Vaccinations, false))
						.AddTableCodes(new ChangeBoxCodes().GetTableCodes(Item.ChangeBoxes, false))
						.AddTableCodes(new WalkCodes().GetTableCodes(Item.Walks, false))
						.AddTableCodes(new WeightingCodes().GetTableCodes(Item.Weighting, false))
						.Generate(template),
				null,
				true);
		}

		/// <summary>
		/// Any exception, including one raised while building the file name, is caught and shown as
		/// an export error instead of being thrown.
		/// </summary>
		public void ExportItems(DataGrid dataGrid, string name, string title)
		{
			try
			{
				string symbol = PrincipalHelper.Identity.Company.Symbol;
				// Example: name "X" with company symbol "ABC" gives "<ExportsPath>X - ABC.csv"; an
				// empty symbol gives "<ExportsPath>X.csv".
				string fileName = !string.IsNullOrEmpty(symbol) ? $"{Folders.ExportsPath}{name} - {symbol}.csv" : $"{Folders.ExportsPath}{name}.csv";

				if (!MessageBox.ShowQuestion(title))
				{
					return;
				}

				// The wait cursor is reset when the using block is disposed, even if ExportToCsv
				// throws.
				using (new OverrideCursor(Cursors.Wait))
				{
					dataGrid.ExportToCsv(fileName);
				}

				ExportMessageBox.ShowMessage(string.Format(Core.Gui.Properties.Resources.MODULE_LIST_EXPORT_MESSAGE, fileName), fileName);
			}
			catch (Exception ex)
			{
				MessageBox.ShowError(Core.Gui.Properties.Resources.MODULE_LIST_EXPORT_ERROR, ex);
			}
		}
	}
}
