/*
 * Puts the device calendar store (Plugin.Calendars' CrossCalendars) behind ICalendarService,
 * converting its calendars and events to the app's Calendar and CalendarEvent models and back.
 * Reminders are never sent to the store. They live in an in-memory dictionary keyed by event id,
 * which is filled when an event is saved or a reminder is added, read whenever an event is
 * converted back, and emptied for an event when it is deleted. Every path that returns events goes
 * through ToCalendarEvent, so that is where reminders are attached. The dictionary is locked
 * because calls resume on pool threads after ConfigureAwait(false).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Services.IServices;
using Plugin.Calendars;
using DeviceCalendar = Plugin.Calendars.Abstractions.Calendar;
using DeviceCalendarEvent = Plugin.Calendars.Abstractions.CalendarEvent;

namespace Gardaria.Employee.Droid.Services
{
    /// <summary>
    /// The device's calendars and events, through the device calendar store. Every calendar the
    /// store holds can be edited by the app. An event's reminders are kept with the event's id
    /// while the app runs.
    /// </summary>
    public class CalendarService : ICalendarService
    {
        /// <summary>
        /// Every read and write of _reminders takes this lock.
        /// </summary>
        private readonly object _remindersLock = new object();
        /// <summary>
        /// Event id to reminders. The lists stored here are never handed out: callers always
        /// receive copies made with ToList. Editing an event's Reminders therefore changes nothing
        /// until the event is saved again.
        /// </summary>
        private readonly Dictionary<string, List<CalendarEventReminder>> _reminders = new Dictionary<string, List<CalendarEventReminder>>();

        public async Task<IList<Calendar>> GetCalendarsAsync()
        {
            var calendars = await CrossCalendars.Current.GetCalendarsAsync().ConfigureAwait(false);
            return calendars.Select(ToCalendar).ToList();
        }

        /// <summary>
        /// Null when there is no calendar of that id.
        /// </summary>
        public async Task<Calendar> GetCalendarByIdAsync(string externalId)
        {
            var calendars = await GetCalendarsAsync().ConfigureAwait(false);
            return calendars.FirstOrDefault(calendar => calendar.ExternalID == externalId);
        }

        public async Task<IList<CalendarEvent>> GetEventsAsync(Calendar calendar, DateTime start, DateTime end)
        {
            // ToDeviceCalendar throws ArgumentNullException for a null calendar before the store
            // is touched.
            var events = await CrossCalendars.Current.GetEventsAsync(ToDeviceCalendar(calendar), start, end).ConfigureAwait(false);
            return events.Select(ToCalendarEvent).ToList();
        }

        /// <summary>
        /// Looks in every calendar; null when no calendar holds an event of that id.
        /// </summary>
        public async Task<CalendarEvent> GetEventByIdAsync(string externalId)
        {
            var calendars = await CrossCalendars.Current.GetCalendarsAsync().ConfigureAwait(false);
            foreach (var calendar in calendars)
            {
                // Reads each calendar over the whole DateTime range and stops at the first
                // calendar that holds the id. The cost grows with the number of events on the
                // device.
                var events = await CrossCalendars.Current.GetEventsAsync(calendar, DateTime.MinValue, DateTime.MaxValue).ConfigureAwait(false);
                var found = events.FirstOrDefault(calendarEvent => calendarEvent.ExternalID == externalId);
                if (found != null)
                {
                    return ToCalendarEvent(found);
                }
            }

            return null;
        }

        /// <summary>
        /// A calendar without id is added; the calendar returned carries the id it was saved with.
        /// </summary>
        public async Task<Calendar> AddOrUpdateCalendarAsync(Calendar calendar)
        {
            var deviceCalendar = ToDeviceCalendar(calendar);
            await CrossCalendars.Current.AddOrUpdateCalendarAsync(deviceCalendar).ConfigureAwait(false);
            // The id is read back from the device calendar after the store call, so the caller's
            // object receives it too.
            calendar.ExternalID = deviceCalendar.ExternalID;
            // A new Calendar is returned rather than the argument, so its CanEdit flags are true.
            return ToCalendar(deviceCalendar);
        }

        /// <summary>
        /// An event without id is added; its reminders are saved with it and the id it was saved
        /// with is returned (and set on the event).
        /// </summary>
        public async Task<string> AddOrUpdateEventAsync(Calendar calendar, CalendarEvent calendarEvent)
        {
            var deviceEvent = ToDeviceCalendarEvent(calendarEvent);
            await CrossCalendars.Current.AddOrUpdateEventAsync(ToDeviceCalendar(calendar), deviceEvent).ConfigureAwait(false);
            calendarEvent.ExternalID = deviceEvent.ExternalID;

            lock (_remindersLock)
            {
                // Saving replaces the event's reminders as a whole. A null Reminders list stores
                // an empty list, which clears any reminders kept earlier under that id.
                _reminders[deviceEvent.ExternalID] = calendarEvent.Reminders?.ToList() ?? new List<CalendarEventReminder>();
            }

            return deviceEvent.ExternalID;
        }

        public Task<bool> DeleteCalendarAsync(Calendar calendar)
        {
            return CrossCalendars.Current.DeleteCalendarAsync(ToDeviceCalendar(calendar));
        }

        public async Task<bool> DeleteEventAsync(Calendar calendar, CalendarEvent calendarEvent)
        {
            var deleted = await CrossCalendars.Current.DeleteEventAsync(ToDeviceCalendar(calendar), ToDeviceCalendarEvent(calendarEvent)).ConfigureAwait(false);
            // Reminders are dropped only when the store reports the delete. On false the entry
            // stays.
            if (deleted)
            {
                lock (_remindersLock)
                {
                    _reminders.Remove(calendarEvent.ExternalID);
                }
            }

            return deleted;
        }

        /// <summary>
        /// Adds the reminder to a saved event (one that has an id); a reminder the event already
        /// has is not added twice.
        /// </summary>
        [Obsolete("Please use AddOrUpdateEventAsync to update reminders for an event")]
        public Task AddEventReminderAsync(CalendarEvent calendarEvent, CalendarEventReminder reminder)
        {
            // Rejects a null event or one without an id, since reminders are kept by id.
            if (string.IsNullOrEmpty(calendarEvent?.ExternalID))
            {
                throw new ArgumentException("The event has not been saved.", nameof(calendarEvent));
            }

            lock (_remindersLock)
            {
                // The first reminder for an id creates that id's list.
                if (!_reminders.TryGetValue(calendarEvent.ExternalID, out var reminders))
                {
                    reminders = new List<CalendarEventReminder>();
                    _reminders[calendarEvent.ExternalID] = reminders;
                }

                // Duplicates are judged by CalendarEventReminder's equality, so adding the same
                // reminder twice leaves one copy.
                if (!reminders.Contains(reminder))
                {
                    reminders.Add(reminder);
                }

                // The event receives a copy that holds all reminders saved for its id, not just
                // the one added here.
                calendarEvent.Reminders = reminders.ToList();
            }

            // The work finishes synchronously and the device store is not called.
            return Task.CompletedTask;
        }

        /// <summary>
        /// CanEditCalendar and CanEditEvents are set to true whatever the store says about the
        /// calendar.
        /// </summary>
        private static Calendar ToCalendar(DeviceCalendar calendar)
        {
            return new Calendar
            {
                ExternalID = calendar.ExternalID,
                Name = calendar.Name,
                Color = calendar.Color,
                CanEditCalendar = true,
                CanEditEvents = true
            };
        }

        private static DeviceCalendar ToDeviceCalendar(Calendar calendar)
        {
            if (calendar == null)
            {
                throw new ArgumentNullException(nameof(calendar));
            }

            return new DeviceCalendar
            {
                ExternalID = calendar.ExternalID,
                Name = calendar.Name,
                Color = calendar.Color
            };
        }

        /// <summary>
        /// Not static because it reads _reminders. An event with no saved entry gets an empty list,
        /// never null.
        /// </summary>
        private CalendarEvent ToCalendarEvent(DeviceCalendarEvent calendarEvent)
        {
            List<CalendarEventReminder> reminders;
            lock (_remindersLock)
            {
                reminders = _reminders.TryGetValue(calendarEvent.ExternalID, out var saved) ? saved.ToList() : new List<CalendarEventReminder>();
            }

            return new CalendarEvent
            {
                ExternalID = calendarEvent.ExternalID,
                Name = calendarEvent.Name,
                Description = calendarEvent.Description,
                Start = calendarEvent.Start,
                End = calendarEvent.End,
                Reminders = reminders
            };
        }

        /// <summary>
        /// Reminders are not copied, because the device event carries none.
        /// </summary>
        private static DeviceCalendarEvent ToDeviceCalendarEvent(CalendarEvent calendarEvent)
        {
            if (calendarEvent == null)
            {
                throw new ArgumentNullException(nameof(calendarEvent));
            }

            return new DeviceCalendarEvent
            {
                ExternalID = calendarEvent.ExternalID,
                Name = calendarEvent.Name,
                Description = calendarEvent.Description,
                Start = calendarEvent.Start,
                End = calendarEvent.End
            };
        }
    }
}
