/*
 * Holds the time limit for sending personal reports as a cached entity; emptiness is judged by the
 * limit and expiry by the last update time.
 */
using System;
using Newtonsoft.Json;
using WelsaLin.Domain.Base;
using Gardaria.Employee.Entities.Models;

namespace WelsaLin.Domain.FlightReport.ValueObject
{
    public class FlightReportConfiguration : BaseEntity
    {
        /// <summary>
        /// Time limit to send personal reports
        /// </summary>
        public TimeSpan TimeLimitToSend { get; set; }

        /// <summary>
        /// Property to take a empty object type
        /// </summary>
        public static FlightReportConfiguration Empty
        {
            // A zero TimeLimitToSend marks the empty object, so a real zero limit also reads as
            // empty.
            get { return new FlightReportConfiguration { TimeLimitToSend = default(TimeSpan) }; }
        }

        [JsonIgnore]
        public bool IsEmpty => TimeLimitToSend.Equals(default(TimeSpan));

        [JsonIgnore]
        public int MinutesToExpireData
        {
	        get
	        {
		        // In pro the cache lasts 1440 minutes; otherwise it lasts 5 minutes.
		        if (AppConfiguration.Instance.IsPro)
		        {
			        return 24 * 60;
		        }

		        return 5;
	        }
        }

        [JsonIgnore]
        public bool IsExpired => (LastUpdateUtc.AddMinutes(MinutesToExpireData) < DateTime.UtcNow);
    }
}
