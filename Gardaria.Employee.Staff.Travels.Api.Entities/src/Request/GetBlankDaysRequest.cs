/*
 * Carries a departure, an arrival, a year and a month as JSON; Year and Month are plain ints, so
 * missing values deserialize as zero.
 */
using Newtonsoft.Json;

namespace Gardaria.Employee.Staff.Travels.Api.Entities.Request
{
    public class GetBlankDaysRequest
    {
        [JsonProperty("Departure")]
        public string Departure { get; set; }

        [JsonProperty("Arrival")]
        public string Arrival { get; set; }

        [JsonProperty("Year")]
        public int Year { get; set; }

        [JsonProperty("Month")]
        public int Month { get; set; }
    }
}
