/*
 * Shows the notifications register as a filtered list of NotificationView rows. Rows come from an
 * IEventsService data loader, sorted by notification date. The command bar offers add, details,
 * delete, print and a CSV export group. Details and delete are enabled only while a row is
 * selected, and print and export only while the list has rows. Adding and deleting reload the list
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Gui.Reports;
using Ellenia.Core.Service.Model.Reports;
using Ellenia.Core.Services.Model;
using Ellenia.Core.Services.Model.Criteria;
using Ellenia.Shelter.Gui.Helpers;
using Ellenia.Shelter.Gui.Model.Animals;
using Ellenia.Shelter.Gui.Properties;
using Ellenia.Shelter.Gui.Reports;
using Ellenia.Shelter.Services.Model;
using Ellenia.Shelter.Services.Model.Animals;
using Ellenia.Core.Gui.Collections;

namespace Ellenia.Shelter.Gui.Model
{
    public class NotificationsViewModel : FilteredListViewModel<NotificationsFilterModel, NotificationView>
    {
        /// <summary>
        /// Export type codes passed to OnExport by the export commands.
        /// </summary>
        const int EXPORT_CSV = 1, EXPORT_XML = 2;

        private IEventsService _eventsService;

        public NotificationsViewModel()
        {
            _eventsService = ServiceLocator.GetService<IEventsService>();
        }

        protected override IList<ModuleCommand> BuildCommands(IModuleCommandBuilder mcBuilder)
        {
            return mcBuilder
                .AddNewCommand(new DelegateCommand(OnAdd),
                    Resources.CMD_NOTIFICATIONS_ADD, Resources.CMD_NOTIFICATIONS_ADD_TOOLTIP, "1", "add.png", Key.Insert)
                .AddNewCommand(new DelegateCommand(OnDetails, IsSelectedItem),
                    Resources.CMD_NOTIFICATIONS_DETAILS, Resources.CMD_NOTIFICATIONS_DETAILS_TOOLTIP, "1", "show.png", Key.Return)
                .AddNewCommand(new DelegateCommand(OnDelete, IsSelectedItem),
                    Resources.CMD_NOTIFICATIONS_DELETE, Resources.CMD_NOTIFICATIONS_DELETE_TOOLTIP, "1", "delete.png", Key.Delete)
                .AddNewCommand(new DelegateCommand(OnPrint, ContainsItems),
                    Resources.CMD_NOTIFICATIONS_PRINT, Resources.CMD_NOTIFICATIONS_PRINT_TOOLTIP, "1", "print.png", Key.F4)
                .AddNewGroup(
                    Resources.CMD_NOTIFICATIONS_EXPORT, Resources.CMD_NOTIFICATIONS_EXPORT_TOOLTIP, "22", "export.png",
                    new[] { new ModuleCommand(new DelegateCommand(() => OnExport(EXPORT_CSV), ContainsItems),
                        Resources.CMD_NOTIFICATIONS_EXPORT_CSV, "22", "export.png") })
                .ToList();
        }

        protected override IList<NotificationView> BuildItems()
        {
            // The loader is requested for the NotificationView type and sorted ascending by
            // NotificationDate before the collection wraps it.
            IDataViewLoader loader = _eventsService.GetDataLoader(typeof(NotificationView));
            loader.SetSort(Order.Asc("NotificationDate"));
            return new VirtualizingCollection<NotificationView>(loader, 100);
        }

        private void OnAdd()
        {
            AddNotificationViewModel model = new AddNotificationViewModel();
            // The list is reloaded only when Show returns true.
            if (model.Show())
                RefreshItems();
        }

        private void OnDetails()
        {
            ViewerHelper.ShowNotificationCard(SelectedItem.Id);
        }

        private void OnDelete()
        {
            try
            {
                // The confirmation names the notification by NotificationNo. Nothing is deleted
                // unless the user answers yes.
                if (MessageBox.ShowQuestion(String.Format("Usuwasz dane zgłoszenia {0}.\n\nOperacja ta związana jest z usunięciem wszystkich danych zgłoszenia. \n\nCzy na pewno chcesz kontynuować?", SelectedItem.NotificationNo)))
                {
                    // DeleteAnimal gets the selected row's Id and the current user's name. The
                    // list and the main window balance are then refreshed, and any exception from
                    // these steps is shown as an error message instead of being rethrown.
                    _eventsService.DeleteAnimal(SelectedItem.Id, PrincipalHelper.Identity.Name);
                    RefreshItems();
                    MainWindowModel.Current.RefreshBalance();
                }
            }
            catch (Exception ex)
            {
                MessageBox.ShowError("Błąd podczas usuwania danych", ex);
            }
        }

        public void OnPrint()
        {
            ReportViewer.DoPrintout("Czy na pewno chcesz wydrukować rejestr zgłoszeń?", (viewer) =>
            {
                // The printout uses the current Items and the filter's CriterionDescription, so
                // the header shows the filters built by BuildCriterions.
                viewer
                    .AddTableCodes(new NotificationRegistryCodes().GetTableCodes(Items, false), Filter.CriterionDescription)
                    .Generate("Rejestry - zgłoszenia");
            });
        }

        public void OnExport(int type)
        {
            // The type argument is not read here; the export runs through the base DoExport with
            // the register title.
            DoExport("Rejestry - zgłoszenia");
        }
    }
}
