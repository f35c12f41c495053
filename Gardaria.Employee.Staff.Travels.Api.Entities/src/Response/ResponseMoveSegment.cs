/*
 * Reports an outcome as a success flag, spelled IsSucces in both the property and the JSON key,
 * plus an error text.
 */
using Newtonsoft.Json;

namespace Gardaria.Employee.Staff.Travels.Api.Entities.Response
{
    public class ResponseMoveSegment
    {
        [JsonProperty("IsSucces")]
        public bool IsSucces { get; set; }

        [JsonProperty("ErrorText")]
        public string ErrorText { get; set; }
    }
}
