/*
 * Stores one logged trace with its user, UTC time, message and stack trace. The trace kind is kept
 * as an integer column and read or written as a TraceType through an unstored wrapper.
 */
using System;
using SQLite;
using Gardaria.Employee.Entities.DataModel.Base;
using Gardaria.Employee.Entities.Enums;

namespace Gardaria.Employee.Entities.DataModel
{
    public class EventTrace : BaseEntity
    {
        public EventTrace()
        {

        }
        public string UserId { get; set; }
        public virtual int TraceTypeId { get; private set; }

        /// <summary>
        /// Ignored by SQLite; every read and write goes through TraceTypeId, so any int survives
        /// the cast, even without a matching TraceType member.
        /// </summary>
        [Ignore]
        public TraceType TypeTrace { get => (TraceType)TraceTypeId; set => TraceTypeId = (int)value; }
        public DateTime TimestampUtc { get; set; }
        public string Message { get; set; }
        public string StackTrace { get; set; }

        public override string ToString()
        {
            // Fields are joined with semicolons and not escaped.
            return $"{this.TimestampUtc};{this.TypeTrace};{this.UserId};{this.Message};{this.StackTrace}";
        }
    }
}
