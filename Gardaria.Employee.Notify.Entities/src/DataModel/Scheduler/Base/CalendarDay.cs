/*
 * One day of the schedule with its activities, kept as text for SQLite; Newtonsoft cannot
 * construct the abstract Activity by itself, so JSON goes through ActivityJsonConverter.
 */
using System;
using SQLiteNetExtensions.Attributes;
using System.Collections.Generic;
using Newtonsoft.Json;
using Gardaria.Employee.Notify.Entities.JsonConverters.Schedule;

namespace Gardaria.Employee.Notify.Entities.DataModel.Scheduler.Base
{
   
    public class CalendarDay
    {
        public DateTime Day { get; set; }
        [JsonConverter(typeof(ActivityJsonConverter))]
        [TextBlob(nameof(ActivitiesBlobbed))]
        public IEnumerable<Activity> Activities { get; set; }
        public string ActivitiesBlobbed { get; set; }
    }
}
