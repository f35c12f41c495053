/*
 * Holds a departure date and a return date, either of which may be unset.
 */
using System;

namespace Gardaria.Employee.Staff.MVVM.Models.Travels.Calendar
{
    public class TravelsCalendarViewModelResponse
    {
        public DateTime? DepartureDate { get; set; }
        public DateTime? ReturnDate { get; set; }
    }
}
