/*
 * Holds the date range and day threshold for the animal-state statistic, and turns the range into
 * criteria plus readable text in CriterionDescription. Both dates start at today and Days at 365.
 * ClearCriterions puts Days back to 365 before the base clear and does not touch the dates here.
 */
using System;
using System.Collections.Generic;
using Ellenia.Core.Gui.Model.Common;
using Ellenia.Core.Services.Model.Criteria;
using Expression = Ellenia.Core.Services.Model.Criteria.Expression;

namespace Ellenia.Shelter.Gui.Model
{
    public class AnimalStateStatisticFilterModel : PointFilterModel
    {
        public AnimalStateStatisticFilterModel()
        {
            FromDate = DateTime.Today;
            ToDate = DateTime.Today;
            Days = 365;
        }

        /// <summary>
        /// The day threshold passed straight to the statistics service; the view model also shows
        /// it in its "above N days" column header.
        /// </summary>
        private int _days;
        public int Days
        {
            get { return _days; }
            set { SetProperty(ref _days, value, () => Days); }
        }

        private DateTime _fromDate;

        public DateTime FromDate
        {
            get
            {
                return _fromDate;
            }
            set
            {
                SetProperty(ref _fromDate, value, () => FromDate);
            }
        }

        private DateTime _toDate;

        public DateTime ToDate
        {
            get
            {
                return _toDate;
            }
            set
            {
                SetProperty(ref _toDate, value, () => ToDate);
            }
        }

        /// <summary>
        /// Adds a Date &gt;= FromDate and a Date &lt;= ToDate condition to the base criteria. Both
        /// are always added because the dates cannot be null. Days is never turned into a
        /// criterion.
        /// </summary>
        public override IList<ICriterion> BuildCriterions()
        {
            var result = base.BuildCriterions();

            var from = FromDate;
            result.Add(Expression.Ge("Date", from));
            CriterionDescription += "  Od daty: " + from.ToShortDateString();

            var to = ToDate;
            result.Add(Expression.Le("Date", to));
            CriterionDescription += "  Dd daty: " + to.ToShortDateString();

            return result;
        }

        public override void ClearCriterions()
        {
            Days = 365;
            base.ClearCriterions();
        }
    }
}
