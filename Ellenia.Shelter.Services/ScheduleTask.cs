/*
 * Pairs a schedule action id and its configured day offset with the delegate that builds a
 * Schedule for it. The delegate takes a session, the offset, the company id and the last run date,
 * and returns null when nothing is due.
 */
using System;
using Ellenia.Core.Services.Model;
using Ellenia.Shelter.Services.Model;
using NHibernate;

namespace Ellenia.Shelter.Services
{
    public class ScheduleTask
    {
        public ScheduleTask(int idAction, ScheduleDays days, Func<ISession, ScheduleDays, int, DateTime, Schedule> getSchedule)
        {
            IdAction = idAction;
            ScheduleDays = days;
            GetSchedule = getSchedule;
        }

        public int IdAction { get; set; }
        public ScheduleDays ScheduleDays { get; set; }
        public Func<ISession, ScheduleDays, int, DateTime, Schedule> GetSchedule { get; set; }
    }
}
