/*
 * Simulator crew detail that extends the shared crew detail with component, role, category and
 * license strings plus a Licenses list.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Gardaria.Employee.Notify.Api.Entities.Response.Calendar.Activities.Shared;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Calendar
{
    public class ResponseCrewSimulatorDetail : ResponseCrewDetail
    {
        [JsonProperty("component")]
        public string Component { get; set; }

        [JsonProperty("role")]
        public string Role { get; set; }

        [JsonProperty("category")]
        public string Category { get; set; }

        [JsonProperty("license")]
        public string License { get; set; }

        /// <summary>
        /// Has no JsonProperty, so its JSON name follows the serializer's default naming. License
        /// and Licenses are separate values.
        /// </summary>
        public List<string> Licenses { get; set; }
    }
}
