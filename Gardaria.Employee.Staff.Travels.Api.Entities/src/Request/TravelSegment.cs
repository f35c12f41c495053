/*
 * Names one leg of a travel by its travel Id and direction, plus flight number, departure time and
 * carrier code, under camelCase JSON keys.
 */
using System;
using Newtonsoft.Json;

namespace Gardaria.Employee.Staff.Travels.Api.Entities.Request
{
    public class TravelSegment
    {
        [JsonProperty("travelId")]
        public Guid Id { get; set; }

        [JsonProperty("isOutbound")]
        public bool IsOutbound{ get; set; }
        
        /// <summary>
        /// An int here, while BoundFlight.FlightNumber is a string.
        /// </summary>
        [JsonProperty("flightNumberTo")]
        public int FlightNumberTo { get; set; }
        
        [JsonProperty("departureTo")]
        public DateTime DepartureTo { get; set; }

        [JsonProperty("carrierCodeTo")]
        public string CarrierCodeTo { get; set; }
    }
}
