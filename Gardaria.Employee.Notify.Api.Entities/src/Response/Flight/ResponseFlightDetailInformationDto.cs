/*
 * JSON data for one flight's details, its pilot in command with contact data, and a list of crew
 * members. Each crew member has an id, base, rank, name, aircraft type and a positional flag.
 * Every property carries a JsonProperty with its own PascalCase name. No mapping code is attached.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Flight
{
    public class ResponseFlightDetailInformationDto
    {
        [JsonProperty("FlightDate")]
        public string FlightDate { get; set; }

        [JsonProperty("FlightNumber")]
        public int FlightNumber { get; set; }

        [JsonProperty("Departure")]
        public string Departure { get; set; }

        [JsonProperty("LegCode")]
        public string LegCode { get; set; }

        [JsonProperty("Carrier")]
        public int Carrier { get; set; }

        [JsonProperty("PilotInCommand")]
        public string PilotInCommand { get; set; }

        [JsonProperty("PilotPhoneNumber")]
        public string PilotPhoneNumber { get; set; }

        [JsonProperty("PilotEmail")]
        public string PilotEmail { get; set; }

        /// <summary>
        /// Stays null when the JSON omits the key, because no initializer sets an empty list.
        /// </summary>
        [JsonProperty("CrewMembers")]
        public List<GettingStartedCrew> CrewMembers { get; set; }
    }

    public class GettingStartedCrew
    {
        [JsonProperty("CrewId")]
        public int CrewId { get; set; }

        [JsonProperty("Base")]
        public string Base { get; set; }

        [JsonProperty("RankCode")]
        public string RankCode { get; set; }

        [JsonProperty("Name")]
        public string Name { get; set; }

        [JsonProperty("AircraftType")]
        public string AircraftType { get; set; }

        [JsonProperty("IsPositional")]
        public bool IsPositional { get; set; }
    }
}
