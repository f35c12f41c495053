/*
 * Declares the same calendar and event operations as ICalendar, except that the add-or-update
 * calls return results: the saved Calendar for calendars and a string for events. Reads work by
 * external id or by fetching a calendar's events between two dates, and deletes report their
 * outcome as a bool. AddEventReminderAsync is obsolete in favour of AddOrUpdateEventAsync.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Entities.DataModel;

namespace Gardaria.Employee.Services.IServices
{
    public interface ICalendarService
    {
	    Task<IList<Entities.DataModel.Calendar>> GetCalendarsAsync();
		Task<Entities.DataModel.Calendar> GetCalendarByIdAsync(string externalId);
		Task<IList<CalendarEvent>> GetEventsAsync(Entities.DataModel.Calendar calendar, DateTime start, DateTime end);
		Task<CalendarEvent> GetEventByIdAsync(string externalId);

		Task<Entities.DataModel.Calendar> AddOrUpdateCalendarAsync(Entities.DataModel.Calendar calendar);
		Task<string> AddOrUpdateEventAsync(Entities.DataModel.Calendar calendar, CalendarEvent calendarEvent);
		Task<bool> DeleteCalendarAsync(Entities.DataModel.Calendar calendar);
		Task<bool> DeleteEventAsync(Entities.DataModel.Calendar calendar, CalendarEvent calendarEvent);
		[Obsolete("Please use AddOrUpdateEventAsync to update reminders for an event")]
		Task AddEventReminderAsync(CalendarEvent calendarEvent, CalendarEventReminder reminder);
	}
}
