/*
 * Describes one crew member as received in JSON, with camelCase names mapped through JsonProperty
 * attributes. PhotoUpdateDate is nullable, so a missing or null value stays null instead of
 * becoming a default date.
 */
using Newtonsoft.Json;
using System;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Calendar.Activities.Shared
{
    public class ResponseCrewDetail
    {
        [JsonProperty("crewId")]
        public int CrewId { get; set; }
        [JsonProperty("fullName")]
        public string FullName { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("base")]
        public string Base { get; set; }
        [JsonProperty("rank")]
        public string Rank { get; set; }
        [JsonProperty("email")]
        public string Email { get; set; }
        [JsonProperty("phoneNumber")]
        public string PhoneNumber { get; set; }
        [JsonProperty("photoUpdateDate")]
        public DateTime? PhotoUpdateDate { get; set; }
    }
}
