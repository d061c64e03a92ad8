/*
 * Lists the done tasks for the history module. The base is built with done set, so the filter asks
 * for tasks that have an ExecutionDate. The tasks are sorted latest first by execution date, then
 * by due date.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Services.Model.Criteria;

namespace Ellenia.Core.Gui.Model
{
	/// <summary>
	/// The history of the schedule: the done tasks, the latest first. Details open the animal a
	/// task was set for.
	/// </summary>
	public class ScheduleHistoryViewModel : ScheduleListViewModel
	{
		public ScheduleHistoryViewModel()
			: base(true)
		{
		}

		protected override string ReportTitle
		{
			get { return "Terminarz - historia zadań wykonanych"; }
		}

		protected override IList<Order> SortOrder()
		{
			// Id closes the order between tasks with the same execution and due dates, so the
			// paged list stays in a stable order.
			return new List<Order> { new Order("ExecutionDate", false), new Order("Date", false), new Order("Id", false) };
		}

		protected override IList<ModuleCommand> BuildCommands(IModuleCommandBuilder mcBuilder)
		{
			return mcBuilder
				.AddNewCommand(ShowDetailsCommand, "Szczegóły", "Pokazuje zwierzę, którego dotyczyło wybrane zadanie.", "400", "show.png", Key.Return)
				.AddNewCommand(PrintCommand, "Drukuj", "Drukuje listę wykonanych zadań.", "400", "print.png", Key.F4)
				.ToList();
		}

		protected override bool CanShowDetails()
		{
			// Here details are only offered for a task tied to a contract.
			return SelectedItem != null && SelectedItem.IdContract != null;
		}
	}
}
