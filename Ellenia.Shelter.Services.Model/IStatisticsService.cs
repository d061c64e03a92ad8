/*
 * Contract for report upkeep per company and for three statistics queries, covering inputs and
 * outputs, animal states and castration counts.
 */
using System;
using System.Collections.Generic;
using Ellenia.Core.Services.Model;
using Ellenia.Core.Services.Model.Config;
using Ellenia.Core.Services.Model.Criteria;
using Ellenia.Shelter.Services.Model.Statistics;

namespace Ellenia.Shelter.Services.Model
{
    public interface IStatisticsService : IDataLoaderService
    {
        void DeleteReport(int id, int idCompany, string user);
        void UpdateReport(Report report, int idCompany, string user);

        IList<InputOutputStatisticView> GetInputOutputStatistic(IList<ICriterion> filter);
        /// <summary>
        /// Needs both dates and a day count. GetCastrationCount, by contrast, accepts null bounds
        /// and filters by kind.
        /// </summary>
        IList<AnimalStateStatisticView> GetAnimalStateStatistic(DateTime from, DateTime to, int days);
        int GetCastrationCount(DateTime? from, DateTime? to, int kind);
    }
}
