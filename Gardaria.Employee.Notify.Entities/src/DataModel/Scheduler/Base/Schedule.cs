/*
 * Root schedule entity holding calendar days and a list of total hour spans, each stored as text
 * in its paired blob property.
 */
using System;
using SQLiteNetExtensions.Attributes;
using System.Collections.Generic;
using Gardaria.Employee.Notify.Entities.DataModel.Base;
namespace Gardaria.Employee.Notify.Entities.DataModel.Scheduler.Base
{
   
    public class Schedule : NotifyBaseEntity
    {
        [TextBlob(nameof(DaysBlobbed))]
        public IEnumerable<CalendarDay> Days { get; set; }
        public string DaysBlobbed { get; set; }
        
        [TextBlob(nameof(TotalHoursBlobbed))]
        public List<TimeSpan> TotalHours { get; set; }
        public string TotalHoursBlobbed { get; set; }
    }
}
