/*
 * Shows the animal-state statistic. On refresh it asks the statistics service for rows using the
 * filter's FromDate, ToDate and Days, then stores them in Items. It offers a print command on F5
 * that is enabled only while Items has rows. Printing turns Items into report table codes, with
 * the filter's CriterionDescription as the header text.
 */
using System;
using System.Collections.Generic;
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
    public class AnimalStateStatisticViewModel : FilteredViewModel<AnimalStateStatisticFilterModel>
    {
        private IStatisticsService _statisticsService;

        public AnimalStateStatisticViewModel()
        {
            _statisticsService = ServiceLocator.GetService<IStatisticsService>();
        }

        private IList<AnimalStateStatisticView> _items;

        public IList<AnimalStateStatisticView> Items
        {
            get { return _items; }
            set { SetProperty(ref _items, value, () => Items); }
        }

        protected override IList<ModuleCommand> BuildCommands(IModuleCommandBuilder mcBuilder)
        {
            return mcBuilder.AddNewCommand(new DelegateCommand(OnPrint, ContainsItems), 
                Resources.CMD_STATISTICTS_PRINT, Resources.CMD_STATISTICTS_PRINT_TOOLTIP, "605", "print.png", Key.F5).ToList();
        }

        /// <summary>
        /// The criteria list passed in is not used; the service gets the raw filter values instead.
        /// Count3Desc is raised afterwards because its text follows Filter.Days, which may have
        /// changed since the last refresh.
        /// </summary>
        protected override void RefreshItems(IList<Core.Services.Model.Criteria.ICriterion> filters)
        {
            Items = _statisticsService.GetAnimalStateStatistic(Filter.FromDate, Filter.ToDate, Filter.Days);
            OnPropertyChanged(() => Count3Desc);
        }

        /// <summary>
        /// Can-execute check for the print command: false when Items is null or empty.
        /// </summary>
        private bool ContainsItems()
        {
            return Items != null && Items.Count > 0;
        }

        private void OnPrint()
        {
            ReportViewer.DoPrintout("Czy na pewno chcesz wydrukować zestawienie statystyczne?", viewer =>
                {
                    viewer.AddTableCodes(new AnimalStateStatisticCodes().GetTableCodes(Items, false), Filter.CriterionDescription)
                        .Generate("Statystyki - stan zwierząt");
                });
        }

        /// <summary>
        /// Column header text built from the current threshold; for example, Days = 365 gives
        /// "Ilość powyżej 365 dni".
        /// </summary>
        public string Count3Desc
        {
            get { return String.Format("Ilość powyżej {0} dni", Filter.Days); }
        }
    }
}
