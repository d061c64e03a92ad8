/*
 * Date range filters. The plain one matches a single date property inside the range and treats To
 * as a whole day by comparing below the next midnight. The staying variant uses an entry property
 * and an exit property to match records present during the range, where a null exit means the
 * record is still present. Either end of the range may be left open.
 */
using System;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Services.Model.Criteria;
using Ellenia.Shelter.Services.Model.Statistics;

namespace Ellenia.Shelter.Gui.Model.Statistics
{
    public class PeriodCriterionViewModel : CriterionViewModel
    {
        private DateTime? _from;
        private DateTime? _to;

        /// <summary>
        /// Defaults to the range from the first day of the current month through today.
        /// </summary>
        public PeriodCriterionViewModel(string caption, string property)
            : this(caption, property, new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1), DateTime.Today)
        {
            From = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            To = DateTime.Today;
        }

        public PeriodCriterionViewModel(string caption, string property, DateTime? from, DateTime? to)
            : base(caption, property)
        {
            From = from;
            To = to;
        }

        public DateTime? From
        {
            get { return _from; }
            set { SetProperty(ref _from, value, () => From); }
        }

        public DateTime? To
        {
            get { return _to; }
            set { SetProperty(ref _to, value, () => To); }
        }

        public override ICriterion Criterion
        {
            get
            {
                // To covers its whole day: with To at midnight of day D, the bound is below
                // midnight of D+1, so a record at 18:00 on D matches. With neither date set there
                // is no criterion, and the filter is dropped.
                if (From.HasValue && To.HasValue) return Expression.And(Expression.Ge(Property, From), Expression.Lt(Property, To.Value.AddDays(1)));
                if (From.HasValue) return Expression.Ge(Property, From);
                if (To.HasValue) return Expression.Lt(Property, To.Value.AddDays(1));
                return null;
            }
        }

        public override string ToString()
        {
            // An open end prints as an asterisk, e.g. the caption followed by "* -" and the To
            // date.
            return "{0} {1} - {2}".FormatEx(Caption, From.HasValue ? From.Value.ToShortDateString() : "*", To.HasValue ? To.Value.ToShortDateString() : "*");
        }
    }

    public class PeriodStayingCriterionViewModel : PeriodCriterionViewModel
    {
        public PeriodStayingCriterionViewModel(string caption, string propertyIn, string propertyOut)
            : base(caption, propertyIn)
        {
            PropertyOut = propertyOut;
        }

        public string PropertyOut { get; private set; }

        public string PropertyIn
        {
            get { return Property; }
        }

        public override ICriterion Criterion
        {
            get
            {
                // To is a date only, so an entry on any hour of the end day counts, as in the base
                // criterion.
                if (From.HasValue && To.HasValue) return Expression.And(Expression.Lt(PropertyIn, To.Value.AddDays(1)), Expression.Or(Expression.IsNull(PropertyOut), Expression.Gt(PropertyOut, From)));
                // With only To, a record matches if it entered by the end of that day and either
                // has no exit or left after To's midnight.
                if (To.HasValue) return Expression.And(Expression.Lt(PropertyIn, To.Value.AddDays(1)), Expression.Or(Expression.IsNull(PropertyOut), Expression.Gt(PropertyOut, To)));
                // With only From, a record matches only if it entered on or before From and still
                // has no exit.
                if (From.HasValue) return Expression.And(Expression.Le(PropertyIn, From), Expression.IsNull(PropertyOut));
                // With no dates, every record without an exit matches, so this criterion is never
                // null.
                return Expression.IsNull(PropertyOut);
            }
        }
    }
}
