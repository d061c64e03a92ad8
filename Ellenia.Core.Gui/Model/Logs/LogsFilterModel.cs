using System;
using System.Collections.Generic;
using Ellenia.Core.Gui.Model.Common;
using Ellenia.Core.Services.Model.Criteria;

namespace Ellenia.Core.Gui.Model
{
	/// <summary>
	/// Filter of the events log: the entries of the current point between two dates whose
	/// description or user contains the text.
	/// </summary>
	public class LogsFilterModel : PointFilterModel
	{
		private DateTime? _dateFrom;
		private DateTime? _dateTo;
		private string _text;

		public LogsFilterModel()
		{
			ClearCriterions();
		}

		public DateTime? DateFrom
		{
			get { return _dateFrom; }
			set { SetProperty(ref _dateFrom, value, () => DateFrom); }
		}

		public DateTime? DateTo
		{
			get { return _dateTo; }
			set { SetProperty(ref _dateTo, value, () => DateTo); }
		}

		public string Text
		{
			get { return _text; }
			set { SetProperty(ref _text, value, () => Text); }
		}

		public override IList<ICriterion> BuildCriterions()
		{
			var criterions = base.BuildCriterions();
			if (DateFrom.HasValue)
			{
				criterions.Add(Expression.Ge("Date", DateFrom.Value.Date));
				CriterionDescription += string.Format("Od dnia: {0:yyyy-MM-dd}; ", DateFrom.Value);
			}
			if (DateTo.HasValue)
			{
				// The whole last day is included.
				criterions.Add(Expression.Lt("Date", DateTo.Value.Date.AddDays(1)));
				CriterionDescription += string.Format("Do dnia: {0:yyyy-MM-dd}; ", DateTo.Value);
			}
			if (!string.IsNullOrWhiteSpace(Text))
			{
				var like = "%" + Text.Trim() + "%";
				criterions.Add(Expression.Or(Expression.Like("Description", like), Expression.Like("User", like)));
				CriterionDescription += string.Format("Tekst: {0}; ", Text.Trim());
			}
			return criterions;
		}

		/// <summary>
		/// Back to the last week's entries, any text.
		/// </summary>
		public override void ClearCriterions()
		{
			base.ClearCriterions();
			DateFrom = DateTime.Today.AddDays(-7);
			DateTo = DateTime.Today;
			Text = null;
		}
	}
}
