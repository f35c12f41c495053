/*
 * Describes an airport with Id, Name and DisplayText; it types both flight search endpoints and is
 * the base of Destination.
 */
using Newtonsoft.Json;

namespace Gardaria.Employee.Staff.Travels.Api.Entities.Response
{
    public class ResponseAirportsDto
    {
        [JsonProperty("Id")]
        public string Id { get; set; }
        
        [JsonProperty("Name")]
        public string Name { get; set; }
        
        [JsonProperty("DisplayText")]
        public string DisplayText { get; set; }
    }
}
