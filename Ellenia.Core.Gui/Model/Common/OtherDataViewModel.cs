/*
 * Holds the remarks and an optional reminder for the last page of an operation. The Schedule
 * property builds the reminder only while AddReminder is on, and OnValidate requires a date and a
 * text only in that case.
 */
using System;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Services.Model;

namespace Ellenia.Core.Gui.Model.Common
{
	/// <summary>
	/// The last page of an operation: remarks and an optional reminder in the schedule.
	/// </summary>
	public class OtherDataViewModel : ValidationViewModel
	{
		private string _additionalInfo;
		private bool _addReminder;
		private DateTime? _reminderDate;
		private string _reminderDescription;

		public string AdditionalInfo
		{
			get { return _additionalInfo; }
			set { SetProperty(ref _additionalInfo, value, () => AdditionalInfo); }
		}

		public bool AddReminder
		{
			get { return _addReminder; }
			set { SetProperty(ref _addReminder, value, () => AddReminder); }
		}

		public DateTime? ReminderDate
		{
			get { return _reminderDate; }
			set { SetProperty(ref _reminderDate, value, () => ReminderDate); }
		}

		public string ReminderDescription
		{
			get { return _reminderDescription; }
			set { SetProperty(ref _reminderDescription, value, () => ReminderDescription); }
		}

		/// <summary>
		/// The reminder to save with the operation, or null.
		/// </summary>
		public Schedule Schedule
		{
			get
			{
				// With the reminder off, no Schedule is returned, whatever date and text were
				// typed.
				if (!AddReminder)
					return null;
				var identity = PrincipalHelper.Identity;
				return new Schedule
				{
					IdCompany = identity != null && identity.Company != null ? identity.Company.Id : 0,
					ActionDate = DateTime.Today,
					Date = ReminderDate.Value,
					Description = ReminderDescription
				};
			}
		}

		protected override bool OnValidate(int page)
		{
			if (AddReminder)
			{
				// Both checks run even when the first fails, so both fields can be marked at once.
				// The base then reports whether any error was recorded.
				Validate(() => ReminderDate, x => !x.HasValue, "Podaj datę przypomnienia");
				Validate(() => ReminderDescription, x => string.IsNullOrWhiteSpace(x), "Podaj treść przypomnienia");
			}
			return base.OnValidate(page);
		}
	}
}
