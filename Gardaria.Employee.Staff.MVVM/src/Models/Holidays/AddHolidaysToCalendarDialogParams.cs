/*
 * Parameters for a dialog that offers to add a holiday to the calendar. They extend the calendar
 * question parameters with the holiday's date range and its business-day count and text.
 */
using System;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.MVVM.Models;
using Gardaria.Employee.Services;
using Gardaria.Employee.Staff.Services.Models;

namespace Gardaria.Employee.Staff.MVVM.Models.Holidays
{
    public class AddHolidaysToCalendarDialogParams : AddToCalendarQuestionDialogParams, IAddHolidaysToCalendarDialogParams
    {
        public AddHolidaysToCalendarDialogParams()
        {
        }

        /// <summary>
        /// Copies the event's Start and End into InitialDate and EndDate. The parameterless
        /// constructor leaves both at default(DateTime).
        /// </summary>
        public AddHolidaysToCalendarDialogParams(CalendarEvent calendarEvent) : base(calendarEvent)
        {
            InitialDate = calendarEvent.Start;
            EndDate = calendarEvent.End;
        }

        public DateTime InitialDate { get; set; }

        public DateTime EndDate { get; set; }

        public int? BussinesDays { get; set; }

        public string BussinesDaysText { get; set; }
    }
}
