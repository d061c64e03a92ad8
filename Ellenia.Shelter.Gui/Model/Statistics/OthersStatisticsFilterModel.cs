/*
 * A dialog that collects the statistics filters for a report and turns them into a query.
 * BuildCriterions records a readable description of the chosen filters and returns the criteria,
 * always adding a filter on the current company. Validation blocks generation while a required
 * dictionary filter is still empty, and Period exposes the dates of the first period filter.
 */
using System.Collections.Generic;
using System.Linq;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Services.Model.Criteria;
using Ellenia.Shelter.Gui.View.Statistics;
using Ellenia.Shelter.Services.Model.Statistics;
using Criterion = Ellenia.Core.Services.Model.Criteria.ICriterion;

namespace Ellenia.Shelter.Gui.Model.Statistics
{
    public class OthersStatisticsFilterModel : DialogModel
    {
        public OthersStatisticsFilterModel(Report report, IList<CriterionViewModel> criterions)
            : base (new OthersStatisticsFilterView())
        {
            Report = report;
            Criterions = criterions;
            SaveText = "Generuj zestawienie";
        }

        public Report Report { get; private set; }

        public string CriterionDescription { get; set; }

        public IList<CriterionViewModel> Criterions { get; set; }

        public IList<Criterion> BuildCriterions()
        {
            // Fields are joined with three spaces; a field whose ToString is empty still adds its
            // separators.
            CriterionDescription = string.Join("   ", Criterions.Select(x => x.ToString()));
            // Fields with nothing set give null criteria and are dropped, while the company filter
            // is appended on every call.
            return Criterions.Select(x => x.Criterion).Where(x => x != null).Concat(new[] { Expression.Eq("IdCompany", Global.CompanyId) }).ToList();
        }

        protected override bool OnValidate(int page)
        {
            // Only dictionary fields are checked, and only the first required one still at its
            // empty value is reported.
            var c = Criterions.OfType<DictionaryCriterionViewModel>().FirstOrDefault(x => x.Required && x.Value == x.Empty);
            if (c != null) { MessageBox.ShowMessage("Nie można kontynuować! Ustaw wartość dla '{0}'.".FormatEx(c.Caption), true); return false; }
            return base.OnValidate(page);
        }

        public Period Period
        {
            get
            {
                // Only the first period field counts, subclasses included. If its From or To is
                // missing, the result is null even when a later period field is complete.
                return Criterions.OfType<PeriodCriterionViewModel>().Select(x => (x.From.HasValue && x.To.HasValue) ? new Period(x.From.Value, x.To.Value) : null).FirstOrDefault();
            }
        }
    }
}
