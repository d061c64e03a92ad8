using System;
using System.Collections.Generic;
using Ellenia.Core.Gui.Model.Common;
using Ellenia.Core.Services.Model.Criteria;

namespace Ellenia.Core.Gui.Model
{
	/// <summary>
	/// Filter of the schedule: open tasks, or done ones when Done is set (by the history module),
	/// narrowed by due date and by words of the description.
	/// </summary>
	public class ScheduleFilterModel : PointFilterModel
	{
		private DateTime? _fromDate;
		private DateTime? _toDate;
		private string _description;

		/// <summary>
		/// The filter lists the done tasks instead of the open ones; clearing keeps it.
		/// </summary>
		public bool Done { get; set; }

		public DateTime? FromDate
		{
			get { return _fromDate; }
			set { SetProperty(ref _fromDate, value, () => FromDate); }
		}

		public DateTime? ToDate
		{
			get { return _toDate; }
			set { SetProperty(ref _toDate, value, () => ToDate); }
		}

		public string Description
		{
			get { return _description; }
			set { SetProperty(ref _description, value, () => Description); }
		}

		public override IList<ICriterion> BuildCriterions()
		{
			var criterions = base.BuildCriterions();
			criterions.Add(Done ? Expression.IsNotNull("ExecutionDate") : Expression.IsNull("ExecutionDate"));

			if (FromDate.HasValue)
			{
				criterions.Add(Expression.Ge("Date", FromDate.Value.Date));
				CriterionDescription += "  Termin od: " + FromDate.Value.ToShortDateString();
			}

			if (ToDate.HasValue)
			{
				criterions.Add(Expression.Lt("Date", ToDate.Value.Date.AddDays(1)));
				CriterionDescription += "  Termin do: " + ToDate.Value.ToShortDateString();
			}

			if (!string.IsNullOrWhiteSpace(Description))
			{
				criterions.Add(Expression.MultiLike("Description", Description));
				CriterionDescription += "  Opis: " + Description;
			}

			return criterions;
		}

		public override void ClearCriterions()
		{
			base.ClearCriterions();
			FromDate = null;
			ToDate = null;
			Description = null;
		}
	}
}
