/*
 * Extends the scheduler item with one month, given by Date, and derives the localized month name,
 * the year text and the calendar's pixel height from it. The height is the number of
 * Monday-started week rows the month touches, times a fixed 50 per row.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Gardaria.Employee.Staff.MVVM.IViewModels.Travels.RequestStandby;
using Gardaria.Employee.Staff.Resources;

namespace Gardaria.Employee.Staff.MVVM.Models
{
    public class TravelsSchedulerItem : SchedulerItem
    {
        private const int _dayHeight = 50;

        public DateTime Date { get; set; }

        public string Month
        {
            get
            {
                // Date.Month runs from 1 to 12, so subtracting one indexes the twelve localized
                // names. An unset Date (year 1, January) gives the January name.
                return _months[Date.Month - 1];
            }
        }

        public string Year
        {
            get
            {
                return Date.Year.ToString();
            }
        }

        public double CalendarHeight
        {
            get
            {
                return NumberOfWeeks(Date) * _dayHeight;
            }
        }

        public TravelsSchedulerItem(IMonthNavigator monthNavigator)
            : base(monthNavigator)
        {
        }

        /// <summary>
        /// Counts rows by taking the week-of-year numbers of the month's first and last day, in the
        /// current culture's calendar with Monday-started weeks, and including both ends. For
        /// example, a 31-day month starting on a Sunday covers rows of 1, 7, 7, 7, 7 and 2 days, so
        /// 6 rows and a height of 300.
        /// </summary>
        public static int NumberOfWeeks(DateTime dateTime)
        {
            DateTimeFormatInfo dfi = DateTimeFormatInfo.CurrentInfo;
            Calendar cal = dfi.Calendar;

            var firstDayOfMonth = new DateTime(dateTime.Year, dateTime.Month, 1);
            var firstWeek = cal.GetWeekOfYear(firstDayOfMonth, CalendarWeekRule.FirstDay, DayOfWeek.Monday);

            var lastDayOfMonth = new DateTime(dateTime.Year, dateTime.Month, DateTime.DaysInMonth(
                                                                                               dateTime.Year,
                                                                                               dateTime.Month));
            var lastWeek = cal.GetWeekOfYear(lastDayOfMonth, CalendarWeekRule.FirstDay, DayOfWeek.Monday);

            return lastWeek - firstWeek + 1;
        }

        private readonly List<string> _months =
            new List<string>()
            {
                AppResources.Travels_Calendar_Jan,
                AppResources.Travels_Calendar_Feb,
                AppResources.Travels_Calendar_Mar,
                AppResources.Travels_Calendar_Apr,
                AppResources.Travels_Calendar_May,
                AppResources.Travels_Calendar_Jun,
                AppResources.Travels_Calendar_Jul,
                AppResources.Travels_Calendar_Aug,
                AppResources.Travels_Calendar_Sep,
                AppResources.Travels_Calendar_Oct,
                AppResources.Travels_Calendar_Nov,
                AppResources.Travels_Calendar_Dec,
            };
    }
}
