using WelsaLin.Domain.Base;
using SQLiteNetExtensions.Attributes;
using System;
using Newtonsoft.Json;
using Gardaria.Employee.Entities.Models;

namespace WelsaLin.Domain.Common.ValueObject
{
    /// <summary>
    /// Cached airport data; the time zone offset drives every local time shown for a flight.
    /// </summary>
    public class Airport : BaseEntity
    {
        /// <summary>
        /// Iata code of the airport
        /// </summary>
        public string IataCode { get; set; }

        /// <summary>
        /// Airport nae
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Country of the airport
        /// </summary>
        [TextBlob(nameof(CountryBlobbed))]
        public Country Country { get; set; }

        public string CountryBlobbed { get; set; }

        /// <summary>
        /// Gets or sets TimeZone offset
        /// </summary>
        public TimeSpan TimeZoneOffset { get; set; }

        public static Airport Empty
        {
            get
            {
                return new Airport { LastUpdateUtc = default(DateTime) } ;
            }
        }

        /// <summary>
        /// A default LastUpdateUtc marks an airport that was never loaded.
        /// </summary>
        [JsonIgnore]
        public bool IsEmpty => LastUpdateUtc.Equals(default(DateTime));

        [JsonIgnore]
        public int MinutesToExpireData
        {
	        get
	        {
		        // Gives 1440 minutes in the IsPro configuration and 5 otherwise.
		        if (AppConfiguration.Instance.IsPro)
		        {
			        return 24 * 60;
		        }

		        return 5;
	        }
        }

        [JsonIgnore]
        public bool IsExpired => LastUpdateUtc.AddMinutes(MinutesToExpireData) < DateTime.UtcNow;

    }
    public class Country
    {
        /// <summary>
        /// Country id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets country code
        /// </summary>
        public string CountryCode { get; set; }

        /// <summary>
        /// Gets or sets country name
        /// </summary>
        public string Name { get; set; }
    }
}
