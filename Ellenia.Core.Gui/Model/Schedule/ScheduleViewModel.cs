using System.Collections.Generic;
using System.Windows.Input;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Services.Model.Criteria;

namespace Ellenia.Core.Gui.Model
{
	/// <summary>
	/// The schedule module: the open tasks by due date; a task is added by hand and marked done
	/// here. Details open what the task is about (set by the program for its reminders).
	/// </summary>
	public class ScheduleViewModel : ScheduleListViewModel
	{
		public ScheduleViewModel()
			: base(false)
		{
			AddCommand = new DelegateCommand(OnAdd);
			CloseTaskCommand = new DelegateCommand(OnCloseTask, IsSelectedItem);
		}

		public ICommand AddCommand { get; private set; }

		public ICommand CloseTaskCommand { get; private set; }

		protected override string ReportTitle
		{
			get { return "Terminarz - zadania zaplanowane"; }
		}

		protected override IList<Order> SortOrder()
		{
			return new List<Order> { Order.Asc("Date"), Order.Asc("Id") };
		}

		protected override IList<ModuleCommand> BuildCommands(IModuleCommandBuilder mcBuilder)
		{
			return mcBuilder
				.AddNewCommand(AddCommand, "Dodaj zadanie", "Dodaje nowe zadanie do terminarza.", "400", "add.png", Key.Insert)
				.AddNewCommand(CloseTaskCommand, "Wykonane", "Oznacza wybrane zadanie jako wykonane.", "400", "mark.png", Key.F2)
				.AddNewCommand(ShowDetailsCommand, "Szczegóły", "Pokazuje to, czego dotyczy wybrane zadanie.", "400", "show.png", Key.Return)
				.AddNewCommand(PrintCommand, "Drukuj", "Drukuje listę planowanych zadań.", "400", "print.png", Key.F4)
				.ToList();
		}

		/// <summary>
		/// A reminder of the program opens its registry, a task set for an animal its card.
		/// </summary>
		protected override bool CanShowDetails()
		{
			return SelectedItem != null && (SelectedItem.IdContract != null || SelectedItem.ActionId != null);
		}

		private void OnAdd()
		{
			if (new ScheduleUpdateViewModel().Show())
				RefreshItems();
		}

		private void OnCloseTask()
		{
			var item = SelectedItem;
			if (item == null || !MessageBox.ShowQuestion(string.Format("Czy oznaczyć zadanie \"{0}\" jako wykonane?", item.Description)))
				return;
			try
			{
				ScheduleService.CloseSchedule(item.Id, CompanyId, UserName);
				RefreshItems();
			}
			catch (System.Exception ex)
			{
				MessageBox.ShowError("Nie można oznaczyć zadania jako wykonane.", ex);
			}
		}
	}
}
