/*
 * Collects a due date and a text for a new schedule task and, on saving, copies them into the
 * Schedule item and sends it to IScheduleService.UpdateSchedule with the current company id and
 * user name. OnValidate flags a missing date or a blank description. A service failure shows an
 * error and returns false instead of calling the base OnSaving.
 */
using System;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Gui.View;
using Ellenia.Core.Services.Model;

namespace Ellenia.Core.Gui.Model
{
	/// <summary>
	/// Dialog with a new task of the schedule: when it is due and what is to be done.
	/// </summary>
	public class ScheduleUpdateViewModel : DialogModel<Schedule>
	{
		/// <summary>
		/// The dialog opens with today as the due date.
		/// </summary>
		private DateTime? _date = DateTime.Today;
		private string _description;

		public ScheduleUpdateViewModel()
			: base(new ScheduleUpdateView())
		{
			Item = new Schedule();
		}

		public DateTime? Date
		{
			get { return _date; }
			set { SetProperty(ref _date, value, () => Date); }
		}

		public string Description
		{
			get { return _description; }
			set { SetProperty(ref _description, value, () => Description); }
		}

		protected override bool OnValidate(int page)
		{
			Validate(() => Date, x => !x.HasValue, "Podaj termin zadania");
			Validate(() => Description, x => string.IsNullOrWhiteSpace(x), "Podaj treść zadania");
			return base.OnValidate(page);
		}

		protected override bool OnSaving()
		{
			var identity = PrincipalHelper.Identity;
			// With no identity or no company, company id 0 is sent.
			var companyId = identity != null && identity.Company != null ? identity.Company.Id : 0;
			Item.ActionDate = DateTime.Today;
			// Date.Value assumes a date is set, which OnValidate checks; .Date drops any time
			// part.
			Item.Date = Date.Value.Date;
			Item.Description = Description.Trim();
			try
			{
				ServiceLocator.GetService<IScheduleService>().UpdateSchedule(Item, companyId, identity != null ? identity.Name : null);
			}
			catch (Exception ex)
			{
				MessageBox.ShowError("Nie można zapisać zadania.", ex);
				return false;
			}
			return base.OnSaving();
		}
	}
}
