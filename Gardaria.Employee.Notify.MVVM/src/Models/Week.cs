/*
 * Turns a week's first date into day-of-month numbers for each weekday, counting forward from that
 * date.
 */
using System;

namespace Gardaria.Employee.Notify.MVVM.Models
{
    public class Week
    {
        private readonly DateTime _firstDayOfTheWeek;

        public Week(DateTime firstDayOfTheWeek)
        {
            _firstDayOfTheWeek = firstDayOfTheWeek;
        }

        /// <summary>
        /// The start date is taken as Monday, and the later days add days to it, so month ends roll
        /// over: starting 29 January gives Saturday 3.
        /// </summary>
        public int Monday => _firstDayOfTheWeek.Day;
        public int Tuesday => _firstDayOfTheWeek.AddDays(1).Day;
        public int Wednesday => _firstDayOfTheWeek.AddDays(2).Day;
        public int Thursday => _firstDayOfTheWeek.AddDays(3).Day;
        public int Friday => _firstDayOfTheWeek.AddDays(4).Day;
        public int Saturday => _firstDayOfTheWeek.AddDays(5).Day;
        public int Sunday => _firstDayOfTheWeek.AddDays(6).Day;
    }
}
