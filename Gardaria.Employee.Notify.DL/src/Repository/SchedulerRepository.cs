/*
 * Keeps one stored Schedule and merges each new calendar into it. Stored days before the new
 * calendar's first day are kept, the new days are appended after them, and the whole schedule is
 * written back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.DL.Repository;
using Gardaria.Employee.Notify.DL.IRepository;
using Gardaria.Employee.Notify.Entities.DataModel.Scheduler.Base;

namespace Gardaria.Employee.Notify.DL.Repository
{
    public class SchedulerRepository : BaseRepository<Schedule>, ISchedulerRepository
    {
        public async Task<Schedule> Get()
        {
            // Only the first stored schedule is used; with none stored, null is returned.
            return (await GetAllWithChildrenAsync()).FirstOrDefault();
        }

        public async Task InsertOrUpdate(Schedule newCalendar)
        {
            var currentSchedule = await Get();

            // With no stored schedule, or one without days, the new calendar is stored exactly as
            // given.
            if (currentSchedule?.Days == null)
            {
                await DeleteAllAsync();
                await InsertWithChildrenAsync(newCalendar);
                return;
            }

            // For example, stored days 1 to 10 and new days 5 to 12 keep days 1 to 4. If the new
            // calendar has no days, the cutoff is DateTime.MaxValue and every stored day stays.
            var daysToKeep = currentSchedule.Days.Where(day => day.Day.Date < newCalendar.Days.Select(d => d.Day.Date).DefaultIfEmpty(DateTime.MaxValue).Min())
                .ToList();

            daysToKeep.AddRange(newCalendar.Days);

            currentSchedule.Days = daysToKeep;
            currentSchedule.LastUpdateUtc = DateTime.UtcNow;

            // Storage is cleared before the merged schedule is written, so the single-schedule
            // read in Get finds the merged copy.
            await DeleteAllAsync();
            await InsertWithChildrenAsync(currentSchedule);
        }
    }
}
