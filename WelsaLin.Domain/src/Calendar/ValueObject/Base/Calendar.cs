/*
 * Stored calendar snapshot: days, deferred items, monthly scheduled hours, cabin services and
 * registration data, each kept in a text blob column for SQLite. Emptiness is judged by
 * LastUpdateUtc from BaseEntity.
 */
using System;
using Newtonsoft.Json;
using SQLiteNetExtensions.Attributes;
using System.Collections.Generic;
using WelsaLin.Domain.Base;
using WelsaLin.Domain.Calendar.JsonConverters;
using WelsaLin.Domain.Calendar.ValueObject.Deferreds;
using WelsaLin.Domain.Calendar.ValueObject.CabinServices;

namespace WelsaLin.Domain.Calendar.ValueObject.Base
{
    public class Calendar : BaseEntity
    {
        [TextBlob(nameof(DaysBlobbed))]
        public IEnumerable<CalendarDay> Days { get; set; }

        public string DaysBlobbed { get; set; }

        [TextBlob(nameof(DeferredsBlobbed))]
        public List<Deferred> Deferreds { get; set; }

        public string DeferredsBlobbed { get; set; }

        [TextBlob(nameof(TotalHoursBlobbed))]
        public List<MonthScheduledHours> MonthsScheduledHours { get; set; }

        public string TotalHoursBlobbed { get; set; }

        [TextBlob(nameof(CabinServicesBlobbed))]
        public IEnumerable<CabinService> CabinServices { get; set; }

        public string CabinServicesBlobbed { get; set; }

        [TextBlob(nameof(RegistrationsDataBlobbed))]
        public IEnumerable<RegistrationData.RegistrationData> RegistrationsData { get; set; }

        public string RegistrationsDataBlobbed { get; set; }

        /// <summary>
        /// Creates a new instance on every read, so changing one Empty result never affects
        /// another.
        /// </summary>
        public static Calendar Empty => new Calendar
        {
            LastUpdateUtc = new DateTime()
        };

        /// <summary>
        /// True for any calendar whose LastUpdateUtc is default(DateTime), not only for Empty.
        /// JsonIgnore keeps it out of JSON.
        /// </summary>
        [JsonIgnore]
        public bool IsEmpty => LastUpdateUtc.Equals(new DateTime());
    }
}
