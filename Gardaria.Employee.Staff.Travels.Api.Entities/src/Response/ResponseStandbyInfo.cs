/*
 * Carries three standby availability counts as ints, while ResponseUserDto carries similar counts
 * as longs under partly different names.
 */
using Newtonsoft.Json;

namespace Gardaria.Employee.Staff.Travels.Api.Entities.Response
{
    public class ResponseStandbyInfo
    {
        [JsonProperty("AvailableStandBy")]
        public int AvailableStandBy { get; set; }

        [JsonProperty("AvailablePriorityStandBy")]
        public int AvailablePriorityStandBy { get; set; }

        [JsonProperty("AvailableStandByGuest")]
        public int AvailableStandByGuest { get; set; }
    }
}
