/*
 * Adapts the shared schedule history list for the shelter. Details opens the animal card for the
 * selected task's contract id, and printing builds a table from ScheduleCodes with the active
 * filter description.
 */
using Ellenia.Core.Service.Model.Reports;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Gui.Reports;
using Ellenia.Shelter.Gui.Helpers;

namespace Ellenia.Shelter.Gui.Model
{
    public class ScheduleHistoryViewModel : Core.Gui.Model.ScheduleHistoryViewModel
    {
        public override void OnShowDetails()
        {
            // IdContract is nullable, and Value is read directly from it.
            ViewerHelper.ShowAnimalCard(SelectedItem.IdContract.Value);
        }

        public override void OnPrintSchedule()
        {
            ReportViewer.DoPrintout("Czy na pewno chcesz wydrukować listę wykonanych zadań?", (viewer) =>
            {
                viewer.AddTableCodes(new ScheduleCodes().GetTableCodes(Items, false), Filter.CriterionDescription)
                    .Generate("Terminarz - historia zadań wykonanych");
            });
        }
    }
}
