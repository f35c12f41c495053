/*
 * Extends the base calendar filter with a start date and an end date that bound the queried
 * events.
 */
using System;
using Gardaria.Employee.Notify.DL.Filters;

namespace Gardaria.Employee.Notify.DL.Filters
{
    public class CalendarEventFilter : BaseCalendarEventFilter
    {
        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }
    }
}
