/*
 * Reads and maintains report data for the shelter. Report definitions are deleted or saved
 * together with an EventsLog entry, and both writes are flushed at once. The statistics methods
 * each open their own session, then either build an NHibernate criteria query or call a named
 * query. They return grouped rows, a single count, or rows with an added totals line. Each call is
 * wrapped in HandleException with a message to report on failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ellenia.Core.Services;
using Ellenia.Core.Services.Model;
using Ellenia.Core.Services.Model.Criteria;
using Ellenia.Shelter.Services.Model.Animals;
using Ellenia.Shelter.Services.Model;
using Ellenia.Shelter.Services.Model.Statistics;
using NHibernate.Criterion;
using NHibernate.Transform;
using ICriterion = Ellenia.Core.Services.Model.Criteria.ICriterion;
using Order = NHibernate.Criterion.Order;

namespace Ellenia.Shelter.Services
{
    public class StatisticsService : BaseManager, IStatisticsService
    {
        public void DeleteReport(int id, int idCompany, string user)
        {
            HandleException(() =>
            {
                using (var session = SessionFactory.OpenSession())
                {
                    var report = session.Get<Report>(id);
                    // The log entry is saved before the delete, while the loaded report still
                    // provides its name; the Flush then writes both changes.
                    session.Save(new EventsLog(idCompany, user, "Usunięcie definicji raportu: " + report.Name));
                    session.Delete(report);
                    session.Flush();
                }
            }, "Błąd podczas usuwania danych");
        }

        public void UpdateReport(Report report, int idCompany, string user)
        {
            HandleException(() =>
            {
                using (var session = SessionFactory.OpenSession())
                {
                    // The log entry and the report go out in the same Flush; no explicit
                    // transaction is opened.
                    session.Save(new EventsLog(idCompany, user, "Modyfikacja definicji raportu: " + report.Name));
                    session.SaveOrUpdate(report);
                    session.Flush();
                }
            }, "Błąd podczas zapisu danych");
        }

        public IList<InputOutputStatisticView> GetInputOutputStatistic(IList<ICriterion> filter)
        {
            return HandleException(() =>
                {
                    using (var session = SessionFactory.OpenSession())
                    {
                        var criteria = session.CreateCriteria(typeof(InputOutputStatisticView));
                        foreach (var crit in filter)
                        {
                            // Each caller-supplied criterion is translated by CriteriaBuilder and
                            // combined with the others on the query.
                            criteria.Add(CriteriaBuilder.Create(crit));
                        }

                        // Rows are grouped on five columns and counted by Id within each group.
                        // Every alias must match a property name of InputOutputStatisticView,
                        // because AliasToBean fills the results by those names.
                        criteria.SetProjection(Projections.ProjectionList()
                            .Add(Projections.Group<InputOutputStatisticView>(x => x.IdSchema), "IdSchema")
                            .Add(Projections.Group<InputOutputStatisticView>(x => x.SchemaType), "SchemaType")
                            .Add(Projections.Group<InputOutputStatisticView>(x => x.IdType), "IdType")
                            .Add(Projections.Group<InputOutputStatisticView>(x => x.Name), "Name")
                            .Add(Projections.Group<InputOutputStatisticView>(x => x.Description), "Description")
                            .Add(Projections.Count("Id"), "Count")
                            );

                        criteria.SetResultTransformer(Transformers.AliasToBean(typeof(InputOutputStatisticView)));
                        criteria.AddOrder(Order.Asc("SchemaType"));
                        criteria.AddOrder(Order.Asc("IdType"));
                        criteria.AddOrder(Order.Asc("IdSchema"));
                        return criteria.List<InputOutputStatisticView>();
                    }
                },
                "Błąd odczytu danych");
        }

        public int GetCastrationCount(DateTime? @from, DateTime? to, int kind)
        {
            return HandleException(() =>
                {
                    using (var session = SessionFactory.OpenSession())
                    {
                        var criteria = session.CreateCriteria(typeof(AnimalInView));
                        // Only animals with a castration date are counted. Both date bounds are
                        // inclusive, and each is applied only when given.
                        criteria.Add(Restrictions.IsNotNull("Castration"));
                        // A kind of 0 or less means all kinds.
                        if (kind > 0)
                        {
                            criteria.Add(Restrictions.Eq("IdKind", kind));
                        }

                        if (@from.HasValue)
                        {
                            criteria.Add(Restrictions.Ge("Castration", @from.Value));
                        }

                        if (to.HasValue)
                        {
                            criteria.Add(Restrictions.Le("Castration", to.Value));
                        }

                        criteria.SetProjection(Projections.Count("Id"));
                        return criteria.UniqueResult<int>();
                    }
                },
                "Błąd odczytu danych");
        }

        public IList<AnimalStateStatisticView> GetAnimalStateStatistic(DateTime @from, DateTime to, int days)
        {
            return HandleException(() =>
                {
                    using (var session = SessionFactory.OpenSession())
                    {
                        var result = session.GetNamedQuery("GetAnimalStateStatistic")
                                            .SetDateTime("from", from)
                                            .SetDateTime("to", to)
                                            .SetInt32("days", days)
                                            .List<AnimalStateStatisticView>();

                        // When there is more than one row, a totals row is appended: it has IdKind
                        // 0 and the label "RAZEM:", and it sums Count1 to Count3. With a single
                        // row, the totals row would only repeat it, so it is left off.
                        if (result.Count() > 1)
                        {
                            result.Add(new AnimalStateStatisticView
                            {

                                IdKind = 0,
                                Description = "RAZEM:",
                                Count1 = result.Sum(x => x.Count1),
                                Count2 = result.Sum(x => x.Count2),
                                Count3 = result.Sum(x => x.Count3),
                            });
                        }

                        return result;
                    }
                },
                "Błąd podczas odczytu zdjęcia!");
        }
    }
}
