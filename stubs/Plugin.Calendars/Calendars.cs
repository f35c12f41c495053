// Stand-in for Plugin.Calendars: the device's calendars, kept in memory for the life of the
// process (this machine has no calendar store).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Plugin.Calendars.Abstractions;

namespace Plugin.Calendars
{
    public static class CrossCalendars
    {
        private static readonly Lazy<ICalendars> _current = new Lazy<ICalendars>(() => new MemoryCalendars());

        public static ICalendars Current => _current.Value;
    }

    /// <summary>
    /// Calendars and their events; callers get copies, so a change counts only once saved.
    /// </summary>
    internal class MemoryCalendars : ICalendars
    {
        private readonly object _lock = new object();
        private readonly List<Calendar> _calendars = new List<Calendar>();
        private readonly Dictionary<string, List<CalendarEvent>> _events = new Dictionary<string, List<CalendarEvent>>();

        public Task<IList<Calendar>> GetCalendarsAsync()
        {
            lock (_lock)
                return Task.FromResult<IList<Calendar>>(_calendars.Select(c => c.Copy()).ToList());
        }

        /// <summary>
        /// A calendar without ExternalID is added and given one; else the calendar of that id is
        /// updated.
        /// </summary>
        public Task AddOrUpdateCalendarAsync(Calendar calendar)
        {
            if (calendar == null)
                throw new ArgumentNullException(nameof(calendar));

            lock (_lock)
            {
                if (string.IsNullOrEmpty(calendar.ExternalID))
                {
                    calendar.ExternalID = Guid.NewGuid().ToString();
                    _events[calendar.ExternalID] = new List<CalendarEvent>();
                }
                else
                {
                    _calendars.Remove(Find(calendar));
                }

                _calendars.Add(calendar.Copy());
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Events that overlap the range from start to end, earliest first.
        /// </summary>
        public Task<IList<CalendarEvent>> GetEventsAsync(Calendar calendar, DateTime start, DateTime end)
        {
            lock (_lock)
            {
                var events = _events[Find(calendar).ExternalID]
                    .Where(e => e.Start < end && e.End > start)
                    .OrderBy(e => e.Start)
                    .Select(e => e.Copy())
                    .ToList();

                return Task.FromResult<IList<CalendarEvent>>(events);
            }
        }

        /// <summary>
        /// An event without ExternalID is added and given one; else the event of that id is
        /// replaced.
        /// </summary>
        public Task AddOrUpdateEventAsync(Calendar calendar, CalendarEvent calendarEvent)
        {
            if (calendarEvent == null)
                throw new ArgumentNullException(nameof(calendarEvent));
            if (calendarEvent.End < calendarEvent.Start)
                throw new ArgumentException("The event ends before it starts.", nameof(calendarEvent));

            lock (_lock)
            {
                var events = _events[Find(calendar).ExternalID];
                if (string.IsNullOrEmpty(calendarEvent.ExternalID))
                {
                    calendarEvent.ExternalID = Guid.NewGuid().ToString();
                }
                else if (events.RemoveAll(e => e.ExternalID == calendarEvent.ExternalID) == 0)
                {
                    throw new ArgumentException("No event " + calendarEvent.ExternalID + " in calendar " + calendar.Name + ".", nameof(calendarEvent));
                }

                events.Add(calendarEvent.Copy());
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// False when the calendar holds no event of that id.
        /// </summary>
        public Task<bool> DeleteEventAsync(Calendar calendar, CalendarEvent calendarEvent)
        {
            lock (_lock)
            {
                var removed = _events[Find(calendar).ExternalID].RemoveAll(e => e.ExternalID == calendarEvent.ExternalID) > 0;
                return Task.FromResult(removed);
            }
        }

        /// <summary>
        /// Removes the calendar and its events; false when there is no calendar of that id.
        /// </summary>
        public Task<bool> DeleteCalendarAsync(Calendar calendar)
        {
            if (calendar == null)
                throw new ArgumentNullException(nameof(calendar));

            lock (_lock)
            {
                var found = _calendars.FirstOrDefault(c => c.ExternalID == calendar.ExternalID);
                if (found == null)
                    return Task.FromResult(false);

                _calendars.Remove(found);
                _events.Remove(found.ExternalID);
                return Task.FromResult(true);
            }
        }

        private Calendar Find(Calendar calendar)
        {
            if (calendar == null)
                throw new ArgumentNullException(nameof(calendar));

            var found = _calendars.FirstOrDefault(c => c.ExternalID == calendar.ExternalID);
            if (found == null)
                throw new ArgumentException("No calendar " + calendar.ExternalID + " (" + calendar.Name + ").", nameof(calendar));

            return found;
        }
    }
}

namespace Plugin.Calendars.Abstractions
{
    public interface ICalendars
    {
        Task<IList<Calendar>> GetCalendarsAsync();

        Task AddOrUpdateCalendarAsync(Calendar calendar);

        Task<IList<CalendarEvent>> GetEventsAsync(Calendar calendar, DateTime start, DateTime end);

        Task AddOrUpdateEventAsync(Calendar calendar, CalendarEvent calendarEvent);

        Task<bool> DeleteEventAsync(Calendar calendar, CalendarEvent calendarEvent);

        Task<bool> DeleteCalendarAsync(Calendar calendar);
    }

    public class Calendar
    {
        public string Name { get; set; }

        /// <summary>
        /// Hex colour, e.g. "#FF0A64B4".
        /// </summary>
        public string Color { get; set; }

        /// <summary>
        /// Given by the store when the calendar is added.
        /// </summary>
        public string ExternalID { get; set; }

        internal Calendar Copy() => (Calendar)MemberwiseClone();
    }

    public class CalendarEvent
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public string Location { get; set; }

        public DateTime Start { get; set; }

        public DateTime End { get; set; }

        public bool AllDay { get; set; }

        /// <summary>
        /// Given by the store when the event is added.
        /// </summary>
        public string ExternalID { get; set; }

        internal CalendarEvent Copy() => (CalendarEvent)MemberwiseClone();
    }
}
