/*
 * Creates automatic schedule entries that remind users of upcoming mandatory vaccinations and
 * post-adoption controls. GenerateAutoTasks reads the company's settings and pairs each reminder
 * kind with its configured day offset and a builder method. For each kind, it asks the database
 * for the date of the last run. Each builder counts the matching records in the window between
 * that last run and today shifted by the offset. It returns a Schedule only when something
 * matches. All new entries are saved together in one transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ellenia.Core.Services;
using Ellenia.Core.Services.Model;
using Ellenia.Shelter.Services.Model;
using Ellenia.Shelter.Services.Model.Animals;
using NHibernate;
using NHibernate.Criterion;

namespace Ellenia.Shelter.Services
{
    public class ScheduleService : CoreScheduleService, IScheduleService
    {
        public void GenerateAutoTasks(int idCompany)
        {
            HandleException(() =>
            {
                var configurationService = new ConfigurationService();
                Settings settings = configurationService.GetSettings(idCompany);

                // Tasks whose setting is the enum's zero value are dropped before any query runs.
                var tasks = new[]
                {
                    new ScheduleTask((int)ScheduleAction.OutputWithMandatoryVaccination, settings.ScheduleMandatoryVaccinations, GetMandatoryVaccinationsSchedule),
                    new ScheduleTask((int)ScheduleAction.OutputWithMandatoryAdoptionControl, settings.ScheduleAdoptionControls, GetAdoptionControlsSchedule),
                }.Where(x => x.ScheduleDays != 0).ToList();

                using (var session = SessionFactory.OpenSession())
                {
                    var schedules = new List<Schedule>();

                    foreach (var task in tasks)
                    {
                        var criteria = session.CreateCriteria<Schedule>();
                        criteria.Add(Restrictions.Eq("IdCompany", idCompany))
                            .Add(Restrictions.Eq("ActionId", task.IdAction));
                        // The latest ActionDate recorded for this company and action marks where
                        // the previous run stopped.
                        criteria.SetProjection(Projections.Max("ActionDate"));

                        // With no earlier entry, the last run is taken as yesterday, so the window
                        // starts from today.
                        var lastDate = criteria.UniqueResult<DateTime?>() ?? DateTime.Today.AddDays(-1);
                        Schedule schedule = task.GetSchedule(session, task.ScheduleDays, idCompany, lastDate);
                        if (schedule != null)
                            schedules.Add(schedule);
                    }

                    // A transaction is opened only when at least one entry was produced.
                    if (schedules.Any())
                    {
                        using (ITransaction transaction = session.BeginTransaction())
                        {
                            foreach (Schedule schedule in schedules)
                                session.SaveOrUpdate(schedule);

                            transaction.Commit();
                        }
                    }
                }
            }, "Błąd podczas zapisu danych terminarza!");
        }

        private Schedule GetMandatoryVaccinationsSchedule(ISession session, ScheduleDays days, int idCompany, DateTime lastDate)
        {
            if (days != ScheduleDays.Disabled)
            {
                // The window runs from the day after the last run to today, both shifted by the
                // offset. With OneDay and a last run yesterday, dateFrom = dateTo = today+1, which
                // gives a single-day description. With a last run three days ago, the window is
                // today-1 to today+1. With a last run today, dateFrom is today+2, which is past
                // dateTo, so no entry is made on a second call that day.
                DateTime dateFrom = GetDate(days, lastDate.AddDays(1));
                DateTime dateTo = GetDate(days);

                if (dateFrom <= dateTo)
                {
                    var animalIds = new EventsService()
                                        .GetAnimalsWithoutVaccinations(dateFrom, dateTo)
                                        .Select(x => x.IdAnimal)
                                        .ToArray();

                    // Animals from EventsService are narrowed to this company by counting
                    // AnimalView rows whose Id is in that list.
                    var c = session.CreateCriteria<AnimalView>();
                    c.Add(Restrictions.In("Id", animalIds));
                    c.Add(Restrictions.Eq("IdCompany", idCompany));
                    c.SetProjection(Projections.RowCount());

                    int count = c.UniqueResult<int>();
                    if (count > 0)
                    {
                        return new Schedule
                            {
                                IdCompany = idCompany,
                                ActionId = (int)ScheduleAction.OutputWithMandatoryVaccination,
                                ActionDate = DateTime.Today,
                                Date = DateTime.Today,
                                Description = dateFrom == dateTo
                                                    ? String.Format("Termin szczepień w dniu: {0} ({1} {2})", dateTo.ToShortDateString(),
                                                                    count, QuantityText(count))
                                                    : String.Format("Termin szczepień w okresie: {0} - {1} ({2} {3})",
                                                                    dateFrom.ToShortDateString(),
                                                                    dateTo.ToShortDateString(), count, QuantityText(count)),
                                Filter = dateTo.ToShortDateString(),
                            };
                    }
                }
            }
            return null;
        }

        private Schedule GetAdoptionControlsSchedule(ISession session, ScheduleDays days, int idCompany, DateTime lastDate)
        {
            if (days != ScheduleDays.Disabled)
            {
                DateTime dateFrom = GetDate(days, lastDate.AddDays(1));
                DateTime dateTo = GetDate(days);

                // There is no dateFrom <= dateTo guard here. An inverted window makes the Ge/Le
                // range empty, the count is zero, and null is returned.
                ICriteria c = session.CreateCriteria<AnimalOutView>();
                c.Add(Restrictions.Ge("InspectionDate", dateFrom));
                c.Add(Restrictions.Le("InspectionDate", dateTo));
                c.Add(Restrictions.Eq("IdCompany", idCompany));
                c.SetProjection(Projections.RowCount());

                int count = c.UniqueResult<int>();
                if (count > 0)
                {
                    return new Schedule
                        {
                            IdCompany = idCompany,
                            ActionId = (int)ScheduleAction.OutputWithMandatoryAdoptionControl,
                            ActionDate = DateTime.Today,
                            Date = DateTime.Today,
                            Description = dateFrom == dateTo
                                                ? String.Format("Kontrola poadpocyjna w dniu: {0} ({1} {2})",
                                                                dateTo.ToShortDateString(), count, QuantityText(count))
                                                : String.Format("Kontrola poadpocyjna w okresie: {0} - {1} ({2} {3})",
                                                                dateFrom.ToShortDateString(), dateTo.ToShortDateString(),
                                                                count, QuantityText(count)),
                            Filter = dateTo.ToShortDateString(),
                        };
                }
            }
            return null;
        }

        /// <summary>
        /// Picks the Polish plural form: 1 gives "pozycja", 2 to 4 give "pozycje", and 5 or more
        /// give "pozycji" (for example, 3 gives "pozycje" and 12 gives "pozycji").
        /// </summary>
        private string QuantityText(int count)
        {
            return count == 1 ? "pozycja" :
                (count < 5 ? "pozycje" : "pozycji");
        }

        private DateTime GetDate(ScheduleDays days)
        {
            return GetDate(days, DateTime.Today);
        }

        /// <summary>
        /// Shifts the date by the offset the setting names: forward for the plain values and
        /// backward for the "Before" values. Disabled yields DateTime.MinValue. Any value not
        /// listed returns the date unchanged.
        /// </summary>
        private DateTime GetDate(ScheduleDays days, DateTime date)
        {
            switch (days)
            {
                case ScheduleDays.Disabled:
                    date = DateTime.MinValue;
                    break;
                case ScheduleDays.OneDay:
                    date = date.AddDays(1);
                    break;
                case ScheduleDays.TwoDays:
                    date = date.AddDays(2);
                    break;
                case ScheduleDays.ThreeDays:
                    date = date.AddDays(3);
                    break;
                case ScheduleDays.FourDays:
                    date = date.AddDays(4);
                    break;
                case ScheduleDays.FiveDays:
                    date = date.AddDays(5);
                    break;
                case ScheduleDays.SixDays:
                    date = date.AddDays(6);
                    break;
                case ScheduleDays.OneWeek:
                    date = date.AddDays(7);
                    break;
                case ScheduleDays.OneDayBefore:
                    date = date.AddDays(-1);
                    break;
                case ScheduleDays.TwoDaysBefore:
                    date = date.AddDays(-2);
                    break;
                case ScheduleDays.ThreeDaysBefore:
                    date = date.AddDays(-3);
                    break;
                case ScheduleDays.FourDaysBefore:
                    date = date.AddDays(-4);
                    break;
                case ScheduleDays.FiveDaysBefore:
                    date = date.AddDays(-5);
                    break;
                case ScheduleDays.SixDaysBefore:
                    date = date.AddDays(-6);
                    break;
                case ScheduleDays.OneWeekBefore:
                    date = date.AddDays(-7);
                    break;
            }
            return date;
        }
    }
}
