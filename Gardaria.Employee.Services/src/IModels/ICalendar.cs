/*
 * Declares asynchronous calendar and event operations. Calendars and events can be read by
 * external id, and a calendar's events can be fetched between two dates. Both kinds can be added
 * or updated, and deletes report their outcome as a bool. Unlike the matching ICalendarService
 * methods, the add-or-update calls here return no value. AddEventReminderAsync is marked obsolete,
 * and its attribute points callers to AddOrUpdateEventAsync for reminders.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Entities.DataModel;

namespace Gardaria.Employee.Services.IModels
{
    public interface ICalendar
    {
	    Task<IList<Entities.DataModel.Calendar>> GetCalendarsAsync();
		Task<Entities.DataModel.Calendar> GetCalendarByIdAsync(string externalId);
		Task<IList<CalendarEvent>> GetEventsAsync(Entities.DataModel.Calendar calendar, DateTime start, DateTime end);
		Task<CalendarEvent> GetEventByIdAsync(string externalId);

		Task AddOrUpdateCalendarAsync(Entities.DataModel.Calendar calendar);
		Task AddOrUpdateEventAsync(Entities.DataModel.Calendar calendar, CalendarEvent calendarEvent);
		Task<bool> DeleteCalendarAsync(Entities.DataModel.Calendar calendar);
		Task<bool> DeleteEventAsync(Entities.DataModel.Calendar calendar, CalendarEvent calendarEvent);
		[Obsolete("Please use AddOrUpdateEventAsync to update reminders for an event")]
		Task AddEventReminderAsync(CalendarEvent calendarEvent, CalendarEventReminder reminder);
	}
}
