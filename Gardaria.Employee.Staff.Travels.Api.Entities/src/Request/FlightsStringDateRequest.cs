/*
 * Carries the same base flight search fields as FlightsRequest, with both dates kept as raw JSON
 * strings so deserialization parses no dates.
 */
using Newtonsoft.Json;

namespace Gardaria.Employee.Staff.Travels.Api.Entities.Request
{
    public class FlightsStringDateRequest : BaseFlightsRequest
    {
        [JsonProperty("ArrivalDate")]
        public string ArrivalDate { get; set; }

        [JsonProperty("DepartureDate")]
        public string DepartureDate { get; set; }
    }
}
