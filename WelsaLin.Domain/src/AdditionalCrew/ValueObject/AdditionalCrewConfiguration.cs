/*
 * Groups time limits, allowed country and airport code lists, and territory, Schengen and location
 * restriction choices into one SQLite-stored configuration. The four code lists are kept as text
 * blobs. Freshness uses LastUpdateUtc: the row counts as empty while that value is default, and it
 * expires after a fixed number of minutes.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using SQLiteNetExtensions.Attributes;
using Gardaria.Employee.Entities.Models;
using WelsaLin.Domain.AdditionalCrew.Enums;
using WelsaLin.Domain.Base;

namespace WelsaLin.Domain.AdditionalCrew.ValueObject
{
    public class AdditionalCrewConfiguration : BaseEntity
    {
        public TimeSpan HistoryMaxMinutes { get; set; }

        public TimeSpan ManagementHistoryMaxMinutes { get; set; }

        public TimeSpan ModificationMaxMinutes { get; set; }

        public TimeSpan CreationMaxMinutes { get; set; }

        public TimeSpan CreationMinMinutes { get; set; }

        public TimeSpan MaxSearchTimeSendAims { get; set; }

        public TimeSpan MaxSearchTimeNextFlights { get; set; }

        /// <summary>
        /// The list is not a column itself; SQLiteNetExtensions serialises it into the string
        /// property named by nameof, and each of the other three code lists has its own Blobbed
        /// partner in the same way.
        /// </summary>
        [TextBlob(nameof(DepartureAllowedCountryCodesBlobbed))]
        public List<string> DepartureAllowedCountryCodes { get; set; }

        public string DepartureAllowedCountryCodesBlobbed { get; set; }

        [TextBlob(nameof(ArrivalAllowedCountryCodesBlobbed))]
        public List<string> ArrivalAllowedCountryCodes { get; set; }

        public string ArrivalAllowedCountryCodesBlobbed { get; set; }

        [TextBlob(nameof(DepartureAllowedAirportCodesBlobbed))]
        public List<string> DepartureAllowedAirportCodes { get; set; }

        public string DepartureAllowedAirportCodesBlobbed { get; set; }

        [TextBlob(nameof(ArrivalAllowedAirportCodesBlobbed))]
        public List<string> ArrivalAllowedAirportCodes { get; set; }

        public string ArrivalAllowedAirportCodesBlobbed { get; set; }

        public TerritoryEnum AllowedTerritory { get; set; }

        public SchengenEnum AllowedDepartureSchengen { get; set; }

        public SchengenEnum AllowedArrivalSchengen { get; set; }

        public LocationRestrictedEnum LocationRestricted { get; set; }

        public static AdditionalCrewConfiguration Empty => new AdditionalCrewConfiguration() { LastUpdateUtc = default };

        [JsonIgnore]
        public bool IsEmpty => LastUpdateUtc.Equals(default);

        [JsonIgnore]
        public int MinutesToExpireData => AppConfiguration.Instance.IsPro ? 1440 : 5;

        [JsonIgnore]
        public bool IsExpired => LastUpdateUtc.AddMinutes(MinutesToExpireData) < System.DateTime.UtcNow;
    }
}
