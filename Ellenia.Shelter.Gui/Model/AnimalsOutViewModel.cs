/*
 * Drives the list of animals that have left the shelter. It pairs AnimalsOutFilterModel with rows
 * of AnimalOutView loaded through the events service. It builds the module's commands for details,
 * re-admission, deletion, printing and CSV export. Actions that change data refresh the list
 * afterwards. FilterByAdoptionControls lets other code open the list already filtered to
 * inspections on one day.
 */
using Ellenia.Core.Gui.Collections;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Gui.Reports;
using Ellenia.Core.Services.Model;
using Ellenia.Shelter.Gui.Helpers;
using Ellenia.Shelter.Gui.Model.Animals;
using Ellenia.Shelter.Gui.Properties;
using Ellenia.Shelter.Gui.Reports;
using Ellenia.Shelter.Services.Model;
using Ellenia.Shelter.Services.Model.Animals;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Security.Principal;

namespace Ellenia.Shelter.Gui.Model
{
    public class AnimalsOutViewModel : FilteredListViewModel<AnimalsOutFilterModel, AnimalOutView>
    {
        private const int REPORT1 = 1;
        private const int REPORT2 = 2;

        private const int EXPORT_CSV = 1;
        private const int EXPORT_XML = 2;

        /// <summary>
        /// The service is looked up once in the constructor and then used for loading, the
        /// in-shelter check and deletion.
        /// </summary>
        private IEventsService _eventsService;

        public AnimalsOutViewModel()
        {
            _eventsService = Core.Services.Model.ServiceLocator.GetService<IEventsService>();
        }

        protected override IList<ModuleCommand> BuildCommands(IModuleCommandBuilder mcBuilder)
        {
            // The details, add-again and delete commands are enabled only while a row is selected.
            // Print and export are enabled only when the list has items, and delete-many is always
            // available.
            return mcBuilder.AddNewCommand(new DelegateCommand(OnDetails, IsSelectedItem), Resources.CMD_ANIMALS_DETAILS, Resources.CMD_ANIMALS_DETAILS_TOOLTIP, "1", "show.png", Key.Enter)
                            .AddNewCommand(new DelegateCommand(OnAddAgain, IsSelectedItem), Resources.CMD_ANIMALS_ADD_AGAIN, Resources.CMD_ANIMALS_ADD_AGAIN_TOOLTIP, "10", "add_again.png", Key.Insert)
                            .AddNewCommand(new DelegateCommand(OnDelete, IsSelectedItem), Resources.CMD_ANIMALS_DELETE, Resources.CMD_ANIMALS_DELETE_TOOLTIP, "18", "delete.png", Key.Delete)
                            .AddNewCommand(new DelegateCommand(OnDeleteMany), Resources.CMD_ANIMALS_DELETE_MANY, Resources.CMD_ANIMALS_DELETE_MANY_TOOLTIP, "26", "delete.png", Key.None)
                            .AddNewCommand(new DelegateCommand(() => OnPrint(REPORT1), ContainsItems), Resources.CMD_ANIMALS_PRINT, Resources.CMD_ANIMALS_PRINT_TOOLTIP, "21", "print.png", Key.F4)
                            .AddNewGroup(Resources.CMD_ANIMALS_EXPORT, Resources.CMD_ANIMALS_EXPORT_TOOLTIP, "22", "export.png",
                               new[] { new ModuleCommand(new DelegateCommand(() => OnExport(EXPORT_CSV), ContainsItems), Resources.CMD_ANIMALS_EXPORT_CSV, "22", "export.png") })
                           .ToList();
        }

        /// <summary>
        /// Rows are loaded on demand by a virtualizing collection over the service's data loader,
        /// sorted ascending by OutputNo, with 100 passed as its second argument.
        /// </summary>
        protected override IList<AnimalOutView> BuildItems()
        {
            var dataLoader = _eventsService.GetDataLoader(typeof (AnimalOutView));
            dataLoader.SetSort(Core.Services.Model.Criteria.Order.Asc("OutputNo"));

            return new VirtualizingCollection<AnimalOutView>(dataLoader, 100);
        }

        private void OnDetails()
        {
            ViewerHelper.ShowAnimalCard(SelectedItem.IdAnimal);
        }

        private void OnAddAgain()
        {
            // An animal that is currently in the shelter can't be admitted again, so the check
            // stops here before the input dialog opens.
            if (_eventsService.IsAnimalInShelter(SelectedItem.IdAnimal))
            {
                MessageBox.ShowError("Nie można wykonać operacji, zwierzę jest aktualnie w schronisku");
                return;
            }

            var viewModel = new AddInputViewModel();
            // The list is refreshed only when the dialog's Show returns true.
            if (viewModel.Show(null, SelectedItem.IdAnimal))
            {
                RefreshItems();
            }
        }

        public void OnPrint(int type)
        {
            ReportViewer.DoPrintout("Czy na pewno chcesz wydrukować rejestr zwierząt wydanych?", viewer =>
            {
                // The printout uses the current Items and the filter's CriterionDescription, so it
                // shows the rows and the filter text from the last time the filter was applied.
                viewer.AddTableCodes(new AnimalRegistryOutCodes().GetTableCodes(Items), Filter.CriterionDescription).Generate("Rejestry - zwierzęta wydane");
            });
        }

        public void OnExport(int type)
        {
            DoExport("Rejestry - zwierzęta wydane");
        }

        private void OnDelete()
        {
            var result = MessageBox.ShowQuestion("Usuwasz dane zwierzęcia " + SelectedItem.Name + ".\n\nOperacja ta związana jest z usunięciem wszystkich powiązanych danych. \n\nCzy na pewno chcesz kontynuować?", true, true);
            if (result)
            {
                // The deletion is recorded under the current principal's identity name, and it
                // runs only after the user confirms the question.
                _eventsService.DeleteAnimal(SelectedItem.IdAnimal, PrincipalHelper.Identity.Name);
                RefreshItems();
            }
        }

        private void OnDeleteMany()
        {
            var viewModel = new DeleteManyViewModel();
            // The list is refreshed after the dialog closes, whatever the user did in it.
            viewModel.Show();

            RefreshItems();
        }

        /// <summary>
        /// The filter is reset before the new values are set and applied after them. Tab 1 and
        /// period type 1 filter by inspection date, and the same date is used for both bounds, so
        /// only that day matches. DateTime.Parse throws if the text isn't a valid date.
        /// </summary>
        internal void FilterByAdoptionControls(string filter)
        {
            OnResetFilter();
            Filter.TabIndex = 1;
            Filter.PeriodType = 1;
            Filter.FromDate = Filter.ToDate = DateTime.Parse(filter);
            OnApplyFilter();
        }
    }
}
