using System;
using System.Collections.Generic;
using System.Windows.Input;
using Ellenia.Core.Gui.Collections;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Services.Model;
using Ellenia.Core.Services.Model.Criteria;

namespace Ellenia.Core.Gui.Model
{
	/// <summary>
	/// A list of the schedule's tasks read page by page from ScheduleView, with the details of the
	/// selected task and the printout of the list. The program overrides OnShowDetails to open
	/// what the task is about (the animal, or the registry the reminder points to) and
	/// OnPrintSchedule to print through its templates.
	/// </summary>
	public abstract class ScheduleListViewModel : FilteredListViewModel<ScheduleFilterModel, ScheduleView>
	{
		protected ScheduleListViewModel(bool done)
		{
			Filter.Done = done;
			ShowDetailsCommand = new DelegateCommand(() => OnShowDetails(), CanShowDetails);
			PrintCommand = new DelegateCommand(() => OnPrintSchedule(), ContainsItems);
		}

		protected IScheduleService ScheduleService
		{
			get { return ServiceLocator.GetService<IScheduleService>(); }
		}

		/// <summary>
		/// Id of the point the user works for.
		/// </summary>
		protected static int CompanyId
		{
			get
			{
				var identity = PrincipalHelper.Identity;
				return identity != null && identity.Company != null ? identity.Company.Id : 0;
			}
		}

		/// <summary>
		/// Symbol of the logged-in user, written to the events log.
		/// </summary>
		protected static string UserName
		{
			get { return PrincipalHelper.Identity != null ? PrincipalHelper.Identity.Name : null; }
		}

		public ICommand ShowDetailsCommand { get; private set; }

		public ICommand PrintCommand { get; private set; }

		/// <summary>
		/// Title of the list's printout and export.
		/// </summary>
		protected abstract string ReportTitle { get; }

		protected override IList<ScheduleView> BuildItems()
		{
			var loader = ScheduleService.GetDataLoader(typeof(ScheduleView));
			loader.SetSort(SortOrder());
			return new VirtualizingCollection<ScheduleView>(loader, 100);
		}

		protected abstract IList<Order> SortOrder();

		/// <summary>
		/// Whether the selected task has details to show.
		/// </summary>
		protected virtual bool CanShowDetails()
		{
			return SelectedItem != null;
		}

		/// <summary>
		/// Shows the selected task.
		/// </summary>
		public virtual void OnShowDetails()
		{
			var item = SelectedItem;
			if (item == null)
				return;
			var text = string.Format("Termin: {0:d}\nZadanie: {1}\nWpisane: {2:d}", item.Date, item.Description, item.ActionDate);
			if (item.ExecutionDate.HasValue)
				text += string.Format("\nWykonane: {0:d}", item.ExecutionDate.Value);
			MessageBox.ShowMessage(text);
		}

		/// <summary>
		/// Writes the listed tasks to a file in the exports folder.
		/// </summary>
		public virtual void OnPrintSchedule()
		{
			DoExport(ReportTitle);
		}
	}
}
