/*
 * Builds the input/output statistic as a flat, indented list of rows for display and printing.
 * RefreshItems fetches raw rows using the filter's criteria and splits them by schema type into
 * inputs and outputs. For each side it adds a total row (level 0), then a subtotal row for each
 * IdType (level 1), then one row per entry (level 2). Blank rows separate the sections. A
 * castration count, fetched separately, closes the list. The print command is enabled only while
 * Items has rows.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Ellenia.Core.Gui.Model;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Gui.Reports;
using Ellenia.Shelter.Gui.Properties;
using Ellenia.Shelter.Gui.Reports;
using Ellenia.Shelter.Services.Model;
using Ellenia.Shelter.Services.Model.Statistics;
using Ellenia.Core.Services.Model;

namespace Ellenia.Shelter.Gui.Model
{
    public class InputOutputStatisticViewModel : FilteredViewModel<InputOutputStatisticFilterModel>
    {
        private IStatisticsService _statisticsService;

        public InputOutputStatisticViewModel()
        {
            _statisticsService = ServiceLocator.GetService<IStatisticsService>();
        }

        private IList<StatisticItemView> _items;

        public IList<StatisticItemView> Items
        {
            get { return _items; }
            set { SetProperty(ref _items, value, () => Items); }
        }

        protected override IList<ModuleCommand> BuildCommands(IModuleCommandBuilder mcBuilder)
        {
            return mcBuilder.AddNewCommand(new DelegateCommand(OnPrint, ContainsItems), 
                Resources.CMD_STATISTICTS_PRINT, Resources.CMD_STATISTICTS_PRINT_TOOLTIP, "605", "print.png", Key.F5).ToList();
        }

        protected override void RefreshItems(IList<Core.Services.Model.Criteria.ICriterion> filters)
        {
            // The filters come from the filter model's BuildCriterions. Rows whose SchemaType is
            // neither Input nor Output are dropped by the two Where calls below.
            var inputOutputResult = _statisticsService.GetInputOutputStatistic(filters);

            var result = new List<StatisticItemView>();

            var inputs = inputOutputResult.Where(x => x.SchemaType == (int)SchemaType.Input).ToList();
            
            result.Add(new StatisticItemView(0, "RAZEM PRZYJĘTO:", inputs.Sum(x => x.Count)));

            // GroupBy keeps groups in the order each IdType first appears, and the caption comes
            // from the group's first row only. For example, two input rows with the same IdType
            // and counts 2 and 5 give a subtotal row of 7, then two level-2 rows of 2 and 5.
            var inputGroups = inputs.GroupBy(x => x.IdType);
            foreach (var inputGroup in inputGroups)
            {
                result.Add(new StatisticItemView(1, "   " + ToFirstUpper(inputGroup.First().Description), inputGroup.Sum(x => x.Count)));
                result.AddRange(inputGroup.Select(x => new StatisticItemView(2, "      - " + x.Name, x.Count)));
            }

            // A row made with the parameterless constructor has a null Description and a null
            // Count, so it shows as an empty gap between sections.
            result.Add(new StatisticItemView());

            var outputs = inputOutputResult.Where(x => x.SchemaType == (int)SchemaType.Output).ToList();

            result.Add(new StatisticItemView(0, "RAZEM WYDANO:", outputs.Sum(x => x.Count)));

            var outputsGroups = outputs.GroupBy(x => x.IdType);
            foreach (var outputsGroup in outputsGroups)
            {
                result.Add(new StatisticItemView(1, "    " + ToFirstUpper(outputsGroup.First().Description),
                                                outputsGroup.Sum(x => x.Count)));
                result.AddRange(outputsGroup.Select(x => new StatisticItemView(2, "      - " + x.Name, x.Count)));
            }

            // The castration count uses the raw filter values rather than the criteria list, so
            // Kind 0 and null dates are passed on unchanged.
            var castrationCount = _statisticsService.GetCastrationCount(Filter.FromDate, Filter.ToDate, Filter.Kind);

            result.Add(new StatisticItemView());
            result.Add(new StatisticItemView(0, "STERYLIZACJA/KASTRACJA:", castrationCount));

            Items = result;
        }

        /// <summary>
        /// Capitalises the first character using the current culture and keeps the rest as it is,
        /// so "abc" becomes "Abc". Null or empty input is returned unchanged, which keeps
        /// Substring(1) from running on an empty string.
        /// </summary>
        private string ToFirstUpper(string item)
        {
            if (string.IsNullOrEmpty(item))
                return item;
            return item.FirstOrDefault().ToString().ToUpper() + item.Substring(1);
        }

        private bool ContainsItems()
        {
            return Items != null && Items.Count > 0;
        }

        private void OnPrint()
        {
            ReportViewer.DoPrintout("Czy na pewno chcesz wydrukować zestawienie statystyczne?", viewer =>
                {
                    viewer.AddTableCodes(new StatisticsCodes().GetTableCodes(Items, false), Filter.CriterionDescription)
                        .Generate("Statystyki - przyjęcia i wydania");
                });
        }
    }
}
