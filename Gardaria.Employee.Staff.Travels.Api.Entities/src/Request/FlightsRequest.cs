/*
 * Describes a flight search as JSON: a shared base carries the origin and destination airports,
 * the flight type and the travel type, and FlightsRequest adds typed dates, with DepartureDate
 * required as a value type.
 */
using Newtonsoft.Json;
using System;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.Travels.Api.Entities.Response;

namespace Gardaria.Employee.Staff.Travels.Api.Entities.Request
{
    public class FlightsRequest : BaseFlightsRequest
    {
        /// <summary>
        /// Nullable, so it is null when the JSON omits ArrivalDate or sends null.
        /// </summary>
        [JsonProperty("ArrivalDate")]
        public DateTime? ArrivalDate { get; set; }
        
        [JsonProperty("DepartureDate")]
        public DateTime DepartureDate { get; set; }
    }
    
    /// <summary>
    /// Base class.
    /// </summary>
    public class BaseFlightsRequest
    {
        [JsonProperty("Destination")]
        public ResponseAirportsDto Destination { get; set; }

        [JsonProperty("FlightType")]
        public FlightType FlightType { get; set; }

        [JsonProperty("Origin")]
        public ResponseAirportsDto Origin { get; set; }

        [JsonProperty("TravelType")]
        public TravelType TravelType { get; set; }
    }
}
