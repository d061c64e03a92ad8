/*
 * Adds shelter-specific handling to the core schedule module for opening the selected entry and
 * printing the list. An entry with a contract id opens an animal card. Otherwise its action id
 * picks which animals module to open, filtered by the entry's Filter. Any exception on that path
 * becomes an error message box instead of propagating.
 */
using System;
using System.Windows;

using Ellenia.Core.Gui.Collections;
using Ellenia.Core.Gui.Helpers;
using Ellenia.Core.Gui.Model;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Gui.Reports;
using Ellenia.Core.Service.Model.Reports;
using Ellenia.Core.Services.Model;

using Ellenia.Shelter.Gui.Helpers;
using Ellenia.Shelter.Services.Model;

namespace Ellenia.Shelter.Gui.Model
{
    public class ScheduleViewModel : Core.Gui.Model.ScheduleViewModel
    {
        //***************************************************************
        public override void OnShowDetails()
        {
            try
            {
                // The contract id wins, and ActionId is read only when IdContract is null. A null
                // SelectedItem throws here and ends in the catch below.
                if (SelectedItem.IdContract != null)
                {
                    ViewerHelper.ShowAnimalCard((int)SelectedItem.IdContract);
                }
                else if (SelectedItem.ActionId != null)
                {
                    // Action ids other than the two handled cases fall through and do nothing.
                    switch ((int)SelectedItem.ActionId)
                    {
                        case (int)ScheduleAction.OutputWithMandatoryVaccination: 
                            // The lambda passes the entry's Filter to the opened module's
                            // vaccination filter.
                            MainWindowModel.Current.Modules
                                .ShowModule<AnimalsViewModel>(x => x.FilterByMandatoryVaccinations(SelectedItem.Filter));
                            break;
                        case (int)ScheduleAction.OutputWithMandatoryAdoptionControl:
                            MainWindowModel.Current.Modules
                                .ShowModule<AnimalsOutViewModel>(x => x.FilterByAdoptionControls(SelectedItem.Filter));
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is shown to the user alongside a message that points to missing
                // permissions.
                Core.Gui.Model.Base.MessageBox.ShowError ("Nie można wyświetlić modułu. Sprawdź czy masz do niego uprawnienia!", ex);
            }
        }

        //***************************************************************
        public override void OnPrintSchedule()
        {
            // DoPrintout takes a confirmation question and a callback. The callback fills the
            // viewer with table codes built from the current Items and the filter's criterion
            // description, then generates the titled report.
            ReportViewer
                .DoPrintout("Czy na pewno chcesz wydrukować listę planowanych zadań?",
                    viewer =>
                    {
                        viewer.AddTableCodes(new ScheduleCodes().GetTableCodes(Items), Filter.CriterionDescription)
                            .Generate("Terminarz - zadania zaplanowane");
                    });
        }
    }
}
