/*
 * Crew member schedule shared for display, with a helper that turns the events of one weekday into
 * multi-line text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Gardaria.Employee.Notify.Entities.DataModel
{
    public class SharedSchedule
    {
        #region [ Properties ]

        public string Id { get; set; }

        public string FullName { get; set; }

        public string Photo { get; set; }

        public string Base { get; set; }

        public string Rank { get; set; }

        public List<SharedScheduleEvent> Events { get; set; }

        public string FakeKey { get; set; } = string.Empty;

        public bool IsExpanded { get; set; }

        #endregion

        #region [ Methods ]

        /// <summary>
        /// Picks, in list order, the events whose StartTime falls on the given weekday in any week.
        /// It writes the first start as HH:mm, then each ShortDescription, then the last event's
        /// end, each on its own line, and finally puts a line break after every hyphen. For
        /// example, one 08:00-10:00 event "A-B" gives "08:00\nA-\nB\n10:00\n". When no event
        /// matches, it returns an empty string.
        /// </summary>
        public string GetFormatedEventsByDay(DayOfWeek day)
        {
            var daysEvent             = string.Empty;
            var eventsByDay           = Events.Where(e => e.StartTime.DayOfWeek == day).ToList();

            if (!eventsByDay.Any())
            {
                return daysEvent;
            }
            
            daysEvent += $"{eventsByDay.FirstOrDefault()?.StartTime:HH:mm}\n";
            foreach (var item in eventsByDay)
            {
                daysEvent += $"{item.ShortDescription}\n";
            }
            daysEvent += $"{eventsByDay.LastOrDefault()?.Endtime:HH:mm}\n";
            daysEvent = daysEvent.Replace("-", "-\n");

            return daysEvent;
        }

        #endregion
    }

    public class SharedScheduleEvent
    {
        public DateTime StartTime { get; set; }

        public DateTime Endtime { get; set; }

        public string ShortDescription { get; set; }

        public string Subject { get; set; }
    }
}
