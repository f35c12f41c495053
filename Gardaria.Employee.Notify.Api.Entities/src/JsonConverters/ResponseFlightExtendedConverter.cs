/*
 * Newtonsoft converter that reads a JSON array of flights into a list typed as
 * ResponseFlightExtended, choosing a concrete subtype for each element.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using Gardaria.Employee.Notify.Api.Entities.Response.Flight;
using Gardaria.Employee.Notify.Api.Entities.Response.Flight.Base;

namespace Gardaria.Employee.Notify.Api.Entities.JsonConverters
{
    public class ResponseFlightExtendedConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            // True for ResponseFlightExtended and for any type it can be assigned to.
            return objectType.IsAssignableFrom(typeof(ResponseFlightExtended));
        }

        public override Object ReadJson(JsonReader reader, Type objectType, Object existingValue, JsonSerializer serializer)
        {
            // The input must be an array of objects. An element holding a "parking" key becomes
            // ResponseFlightExtendedTechnical, and any other element becomes
            // ResponseFlightExtendedCabin. ContainsKey matches the key case-sensitively.
            return JArray.Load(reader)
                        .Select(flightToken => ((JObject)flightToken).ContainsKey("Parking".ToLower())
                            ? (ResponseFlightExtended)flightToken.ToObject<ResponseFlightExtendedTechnical>(serializer)
                            : flightToken.ToObject<ResponseFlightExtendedCabin>(serializer))
                        .ToList();
        }

        public override void WriteJson(JsonWriter writer, Object value, JsonSerializer serializer)
        {
        }
    }
}
