/*
 * Lists shelter animals in a filtered, paged grid and attaches the module's commands to that list.
 * BuildItems asks the events service for a data loader, sorts it ascending by InputNo and wraps it
 * in a virtualizing collection, which becomes Items. Add, output and the three bulk commands open
 * a dialog and reload the list only when the dialog reports success. Deletion and marking call the
 * events service directly. Per-item commands are enabled only while an item is selected, and
 * print, export and bulk commands only while the list has items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ellenia.Core.Gui.Collections;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Gui.Reports;
using Ellenia.Core.Services.Model;
using Ellenia.Core.Services.Model.Criteria;
using Ellenia.Shelter.Gui.Helpers;
using Ellenia.Shelter.Gui.Model.Animals;
using Ellenia.Shelter.Gui.Properties;
using Ellenia.Shelter.Gui.Reports;
using Ellenia.Shelter.Services.Model;
using Ellenia.Shelter.Services.Model.Animals;
using System.Windows.Input;
using ReportViewer = Ellenia.Core.Gui.Reports.ReportViewer;
using Criteria = Ellenia.Core.Services.Model.Criteria;


namespace Ellenia.Shelter.Gui.Model
{
    public class AnimalsViewModel : FilteredListViewModel<AnimalsFilterModel, AnimalView>
    {
        /// <summary>
        /// Codes passed to OnPrint and OnExport by the print and export commands.
        /// </summary>
        private const int REPORT1 = 1;
        private const int REPORT2 = 2;

        private const int EXPORT_CSV = 1;
        private const int EXPORT_XML = 2;

        /// <summary>
        /// Fetched once in the constructor and used for loading, deleting and marking animals.
        /// </summary>
        private IEventsService _eventsService;

        public AnimalsViewModel()
        {
            _eventsService = ServiceLocator.GetService<IEventsService>();
        }

        /// <summary>
        /// Each entry pairs a DelegateCommand with a label, tooltip, icon and shortcut key. The
        /// command's second argument decides when it is enabled. The three mark commands all use
        /// Space and differ only by modifier: none, Control or Shift. They pass 1, 2 or 3 to
        /// OnMarkItem.
        /// </summary>
        protected override IList<ModuleCommand> BuildCommands(IModuleCommandBuilder mcBuilder)
        {
            return mcBuilder
            .AddNewCommand(new DelegateCommand(OnAdd), Resources.CMD_ANIMALS_INPUT, Resources.CMD_ANIMALS_INPUT_TOOLTIP, "10", "add.png", Key.Insert)
            .AddNewCommand(new DelegateCommand(OnDetails, IsSelectedItem), Resources.CMD_ANIMALS_DETAILS, Resources.CMD_ANIMALS_DETAILS_TOOLTIP, "1", "show.png", Key.Return)
            .AddNewCommand(new DelegateCommand(OnRemove, IsSelectedItem), Resources.CMD_ANIMALS_OUTPUT, Resources.CMD_ANIMALS_OUTPUT_TOOLTIP, "17", "issue.png", Key.F3)
            .AddNewCommand(new DelegateCommand(OnDelete, IsSelectedItem), Resources.CMD_ANIMALS_DELETE, Resources.CMD_ANIMALS_DELETE_TOOLTIP, "18", "delete.png", Key.Delete)
            .AddNewGroup(Resources.CMD_ANIMALS_BULK_ACTIONS, Resources.CMD_ANIMALS_BULK_ACTIONS_TOOLTIP, null, "bulk.png", new ModuleCommand(new DelegateCommand(OnWalks, () => Items.Any()), Resources.CMD_ANIMALS_WALKS, null, "walk.png", Key.F5), new ModuleCommand(new DelegateCommand(OnVacinations, () => Items.Any()), Resources.CMD_ANIMALS_VACINATIONS, null, "vaccination.png", Key.F6), new ModuleCommand(new DelegateCommand(OnCures, () => Items.Any()), Resources.CMD_ANIMALS_CURES, null, "cure.png", Key.F7))
            .AddNewGroup(Resources.CMD_ANIMALS_MARK, Resources.CMD_ANIMALS_MARK_TOOLTIP, null, "mark.png", new ModuleCommand(new DelegateCommand(() => OnMarkItem(1), IsSelectedItem), Resources.CMD_ANIMALS_MARK, null, "mark.png", Key.Space), new ModuleCommand(new DelegateCommand(() => OnMarkItem(2), IsSelectedItem), Resources.CMD_ANIMALS_MARK, null, "mark3.png", Key.Space) { ModifierKeys = ModifierKeys.Control }, new ModuleCommand(new DelegateCommand(() => OnMarkItem(3), IsSelectedItem), Resources.CMD_ANIMALS_MARK, null, "mark2.png", Key.Space) { ModifierKeys = ModifierKeys.Shift })
            .AddNewCommand(new DelegateCommand(() => OnPrint(REPORT1), ContainsItems), Resources.CMD_ANIMALS_PRINT, Resources.CMD_ANIMALS_PRINT_TOOLTIP, "21", "print.png", Key.F4)
            .AddNewGroup(Resources.CMD_ANIMALS_EXPORT, Resources.CMD_ANIMALS_EXPORT_TOOLTIP, "22", "export.png", new ModuleCommand(new DelegateCommand(() => OnExport(EXPORT_CSV), ContainsItems), Resources.CMD_ANIMALS_EXPORT_CSV, "22", "export.png", Key.None))
            .ToList();
        }

        protected override IList<AnimalView> BuildItems()
        {
            IDataViewLoader loader = _eventsService.GetDataLoader(typeof(AnimalView));
            // Sorting by InputNo gives pages a stable order, so rows fetched later line up with
            // rows already loaded.
            loader.SetSort(Criteria.Order.Asc("InputNo"));
            // Rows are fetched on demand through the loader in blocks of 100, so Items never needs
            // every animal in memory at once.
            return new VirtualizingCollection<AnimalView>(loader, 100);
        }

        private void OnAdd()
        {
            var model = new AddInputViewModel();

            // A cancelled dialog leaves the list untouched; only a true result triggers a reload.
            if (model.Show())
                RefreshItems();
        }

        private void OnDetails()
        {
            ViewerHelper.ShowAnimalCard(SelectedItem.Id);
        }

        private void OnRemove()
        {
            var model = new AddOutputViewModel();

            if (model.Show(SelectedItem.Id))
                RefreshItems();
        }

        private void OnDelete()
        {
            try
            {
                // Nothing is deleted unless the user confirms. Any exception thrown by the service
                // or by the refreshes is caught below and shown as an error instead of
                // propagating.
                if (MessageBox.ShowQuestion("Usuwasz dane zwierzęcia " + SelectedItem.Name + ".\n\n" +
                    "Operacja ta związana jest z usunięciem wszystkich powiązanych danych. \n\n" +
                    "Czy na pewno chcesz kontynuować?", true))
                {
                    // The current user's name is sent with the animal id.
                    _eventsService.DeleteAnimal(SelectedItem.Id, PrincipalHelper.Identity.Name);
                    RefreshItems();
                    // The main window's balance is refreshed as well as the list, after the
                    // deletion succeeds.
                    MainWindowModel.Current.RefreshBalance();
                }
            }
            catch (Exception ex)
            {
                MessageBox.ShowError("Błąd podczas usuwania danych",ex);
            }

        }

        public void OnPrint(int type)
        {
            ReportViewer.DoPrintout("Czy na pewno chcesz wydrukować rejestr zwierząt?", viewer =>
           {
               // The printout is built from the current Items, so it follows the active filter.
               // The filter's description is passed alongside the table codes.
               viewer.AddTableCodes(new AnimalRegistryCodes().GetTableCodes(Items, false), Filter.CriterionDescription).Generate("Rejestry - zwierzęta w schronisku");
           });
        }

        public void OnExport(int type)
        {
            DoExport("Rejestry - zwierzęta w schronisku");
        }

        public void OnWalks()
        {
            var model = new WalkGroupViewModel();

            // The cast depends on BuildItems having produced a VirtualizingCollection. Passing the
            // loader's current filter criteria gives the group dialog the same set of animals the
            // list is showing.
            IList<ICriterion> criteria = (Items as VirtualizingCollection<AnimalView>).DataProvider.GetFilter();

            if (model.Show(criteria))
                RefreshItems();
        }

        public void OnVacinations()
        {
            var model = new VacinationGroupViewModel();

            IList<ICriterion> criteria = (Items as VirtualizingCollection<AnimalView>).DataProvider.GetFilter();

            if (model.Show(criteria))
                RefreshItems();
        }

        public void OnCures()
        {
            var model = new CureGroupViewModel();

            IList<ICriterion> criteria = (Items as VirtualizingCollection<AnimalView>).DataProvider.GetFilter();

            if (model.Show(criteria))
                RefreshItems();
        }

        private void OnMarkItem(int op = 0)
        {
            // The mark is inverted on the in-memory item first, then the resulting Mark value is
            // saved. The service therefore receives the state after inversion.
            SelectedItem.InvertMark(op);
            _eventsService.MarkAnimal(SelectedItem.Id, SelectedItem.Mark);
        }

        internal void FilterByMandatoryVaccinations(string filter)
        {
            // The filter is cleared, then the third tab and report "3" are selected. Only after
            // these steps is it applied, so the reload uses just this preset and nothing left over
            // from an earlier filter.
            OnResetFilter();
            Filter.TabIndex = 2;
            Filter.SetReports("3");
            OnApplyFilter();
        }
    }
}
