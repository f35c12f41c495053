using Newtonsoft.Json;
using System;

namespace Gardaria.Employee.Staff.Travels.Api.Entities.Response
{
    /// <summary>
    /// Flight search result; either array may be empty when no flight matches that leg.
    /// </summary>
    public class ResponseFlightsDto
    {
        /// <summary>
        /// Represent an outbound flight.
        /// </summary>
        [JsonProperty("OutboundFlight")]
        public BoundFlight[] OutboundFlight { get; set; }
        
        /// <summary>
        /// Represent an inbound flight.
        /// </summary>
        [JsonProperty("InboundFlight")]
        public BoundFlight[] InboundFlight { get; set; }
        
        /// <summary>
        /// Declared as a double, so amounts may not be exact in decimal terms.
        /// </summary>
        [JsonProperty("PaymentInKind")]
        public double PaymentInKind { get; set; }

        [JsonProperty("Zone")]
        public int Zone { get; set; }
    }

    /// <summary>
    /// Flight bound -> outbound / inbound.
    /// </summary>
    public class BoundFlight
    {
        /// <summary>
        /// Flight departure airport.
        /// </summary>
        [JsonProperty("DepartureAirport")]
        public string DepartureAirport { get; set; }
        
        /// <summary>
        /// Flight arrival airport.
        /// </summary>
        [JsonProperty("ArrivalAirport")]
        public string ArrivalAirport { get; set; }

        /// <summary>
        /// Flight Number.
        /// </summary>
        [JsonProperty("FlightNumber")]
        public string FlightNumber { get; set; }

        /// <summary>
        /// Seat count is a long, while the standby allowances in ResponseStandbyInfo are ints.
        /// </summary>
        [JsonProperty("Seats")]
        public long Seats { get; set; }
        
        /// <summary>
        /// Flight departure.
        /// </summary>
        [JsonProperty("Departure")]
        public DateTime Departure { get; set; }
        
        /// <summary>
        /// Flight arrival.
        /// </summary>
        [JsonProperty("Arrival")]
        public DateTime Arrival { get; set; }
        
        /// <summary>
        /// Preformatted text for display; build nothing from it by parsing.
        /// </summary>
        [JsonProperty("DisplayInfo")]
        public string DisplayInfo { get; set; }
        
        [JsonProperty("Duration")]
        public string Duration { get; set; }
        
        /// <summary>
        /// Flight time table.
        /// </summary>
        [JsonProperty("Timetable")]
        public string Timetable { get; set; }
        
        /// <summary>
        /// Standby seats already sold on this flight.
        /// </summary>
        [JsonProperty("SoldStandBy")]
        public long SoldStandBy { get; set; }
        
        /// <summary>
        /// Flight price per pax.
        /// </summary>
        [JsonProperty("PricePerPax")]
        public double PricePerPax { get; set; }
    }
}
