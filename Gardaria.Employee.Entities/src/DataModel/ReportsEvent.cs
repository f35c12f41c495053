/*
 * Records a report-related event with its time, name, exception and report JSON. The exception is
 * serialized into the ExceptionBlobbed text column.
 */
using System;
using SQLiteNetExtensions.Attributes;
using Gardaria.Employee.Entities.Attributes;
using Gardaria.Employee.Entities.DataModel.Base;

namespace Gardaria.Employee.Entities.DataModel
{
    [NotDroppable]
    public class ReportsEvent : BaseEntity
    {
        public ReportsEvent()
        {

        }
        /// <summary>
        /// Stores the arguments as given, with no checks.
        /// </summary>
        public ReportsEvent(DateTime date, string eventName, Exception exception, string reportJson)
        {
            this.DateTime = date;
            this.Exception = exception;
            this.Event = eventName;
            this.ReportJson = reportJson;
        }

        public DateTime DateTime { get; set; }
        public string Event { get; set; }
        

        [TextBlob(nameof(ExceptionBlobbed))]
        public Exception Exception { get; set; }
        public string ExceptionBlobbed { get; set; }
        public string ReportJson { get; set; }
    }
}
