/*
 * Holds a crew id and a date range for a calendar query. Both dates pass through
 * RequestDateTimeConverter when written or read with Newtonsoft.Json.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Gardaria.Employee.Notify.Api.Entities.JsonConverters;
using Newtonsoft.Json;

namespace Gardaria.Employee.Notify.Api.Entities.Request
{
    [ExcludeFromCodeCoverage]
    public class CalendarRequest
    {
        public int CrewId { get; set; }

        [JsonConverter(typeof(RequestDateTimeConverter))]
        public DateTime BeginDate { get; set; }

        [JsonConverter(typeof(RequestDateTimeConverter))]
        public DateTime EndDate { get; set; }
    }
}
