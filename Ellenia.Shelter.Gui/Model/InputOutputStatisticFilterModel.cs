/*
 * Holds the optional species and date-range filters for the input/output statistic. Each filter
 * that is set becomes a criterion and adds text to CriterionDescription. Kind 0 and null dates
 * mean no filter. ClearCriterions returns all three to those values before the base clear.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ellenia.Core.Gui.Extensions;
using Ellenia.Core.Gui.Model.Common;
using Ellenia.Core.Services.Model.Criteria;
using Ellenia.Shelter.Services.Model.Config;
using Expression = Ellenia.Core.Services.Model.Criteria.Expression;

namespace Ellenia.Shelter.Gui.Model
{
    public class InputOutputStatisticFilterModel : PointFilterModel
    {
        /// <summary>
        /// Each read builds a new list from Global.Kinds through WithEmpty, so the description
        /// lookup in BuildCriterions searches a fresh list.
        /// </summary>
        public IList<Kind> Kinds
        {
            get { return Global.Kinds.WithEmpty(); }
        }

        private int _kind;

        public int Kind
        {
            get
            {
                return _kind;
            }
            set
            {
                SetProperty(ref _kind, value, () => Kind);
            }
        }

        private DateTime? _fromDate;

        public DateTime? FromDate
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

        private DateTime? _toDate;

        public DateTime? ToDate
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

        public override IList<ICriterion> BuildCriterions()
        {
            var result = base.BuildCriterions();

            // Only a positive id filters; 0, the cleared value, adds nothing. If no kind has that
            // id, the ?. yields null and the description is left as just "Gatunek: ".
            if (Kind > 0)
            {
                result.Add(Expression.Eq("IdKind", Kind));
                CriterionDescription += "Gatunek: " + Kinds.FirstOrDefault(x => x.Id == Kind)?.Description;
            }

            // Each date bound is added on its own, so giving only a start date or only an end date
            // makes an open-ended range.
            if (FromDate.HasValue)
            {
                result.Add(Expression.Ge("Date", FromDate));
                CriterionDescription += "  Od daty: " + FromDate.Value.ToShortDateString();
            }

            if (ToDate.HasValue)
            {
                result.Add(Expression.Le("Date", ToDate));
                CriterionDescription += "  Dd daty: " + ToDate.Value.ToShortDateString();
            }

            return result;
        }

        public override void ClearCriterions()
        {
            Kind = 0;
            FromDate = null;
            ToDate = null;
            base.ClearCriterions();
        }
    }
}
