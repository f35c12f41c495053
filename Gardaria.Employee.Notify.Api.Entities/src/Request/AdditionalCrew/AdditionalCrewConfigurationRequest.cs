/*
 * Settings for additional-crew handling. It holds time limits as TimeSpan values, allowed country
 * and airport codes for departure and arrival, and enum filters for territory, Schengen status and
 * location restriction.
 */
using System;
using System.Collections.Generic;
using Gardaria.Employee.Notify.Entities.Enums;

namespace Gardaria.Employee.Notify.Api.Entities.Request.AdditionalCrew
{
    public class AdditionalCrewConfigurationRequest
    {
        public TimeSpan HistoryMaxMinutes { get; set; }
        public TimeSpan ManagementHistoryMaxMinutes { get; set; }
        public TimeSpan ModificationMaxMinutes { get; set; }
        public TimeSpan CreationMaxMinutes { get; set; }
        public TimeSpan CreationMinMinutes { get; set; }
        public TimeSpan MaxSearchTimeSendAims { get; set; }
        public TimeSpan MaxSearchTimeNextFlights { get; set; }
        /// <summary>
        /// No list has an initializer, so each stays null unless the deserializer or the caller
        /// fills it.
        /// </summary>
        public List<String> DepartureAllowedCountryCodes { get; set; }
        public List<String> ArrivalAllowedCountryCodes { get; set; }
        public List<String> DepartureAllowedAirportCodes { get; set; }
        public List<String> ArrivalAllowedAirportCodes { get; set; }
        public TerritoryEnum AllowedTerritory { get; set; }
        public SchengenEnum AllowedDepartureSchengen { get; set; }
        public SchengenEnum AllowedArrivalSchengen { get; set; }
        public LocationRestrictedEnum LocationRestricted { get; set; }
    }
}
