/*
 * Adds an extension on the calendar API that builds a new, fully editable calendar with the given
 * name and optional color, saves it through AddOrUpdateCalendarAsync and returns that same object.
 */
using System.Threading.Tasks;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Services.IModels;

namespace Gardaria.Employee.Services.Extensions
{
    public static class CalendarsExtensions
    {
        public static async Task<Calendar> CreateCalendarAsync(this ICalendar api, string calendarName, string color = null)
        {
            var calendar = new Calendar
            {
                Name = calendarName,
                Color = color,
                CanEditCalendar = true,
                CanEditEvents = true
            };

            await api.AddOrUpdateCalendarAsync(calendar).ConfigureAwait(false);

            return calendar;
        }
    }
}
