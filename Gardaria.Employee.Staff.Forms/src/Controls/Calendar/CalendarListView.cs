/*
 * Xamarin.Forms list view that carries its own CalendarSelectHelper, created in the constructor
 * with MaxSelectNumber set to 2.
 */
using Gardaria.Employee.Staff.Forms.Controls.Calendar.Helpers;

namespace Gardaria.Employee.Staff.Forms.Controls.Calendar
{
    public class CalendarListView : Xamarin.Forms.ListView
    {
        /// <summary>
        /// Settable, so callers can replace the constructor's helper and its limit.
        /// </summary>
        public CalendarSelectHelper CalendarSelectHelper { get; set; }

        public CalendarListView()
        {
            this.CalendarSelectHelper = new CalendarSelectHelper
            {
                MaxSelectNumber = 2
            };
        }
    }
}
