/*
 * Reads a JSON array of flights into a List<FlightExtended>. Each element becomes a
 * FlightExtendedTechnical when it has a TrafficControlTime property, and a FlightExtendedCabin
 * when it does not. Writing is turned off, so only deserialisation passes through here, using the
 * caller's serializer for each element.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using WelsaLin.Domain.Flights.ValueObject.Base;
using WelsaLin.Domain.Flights.ValueObjects;

namespace WelsaLin.Domain.Calendar.JsonConverters
{
    public class FlightJsonConverter : JsonConverter
    {
        public override bool CanWrite => false;

        public override bool CanConvert(Type objectType)
        {
            // True for List<FlightExtended> and for types it can be assigned to, such as
            // IEnumerable<FlightExtended> or object.
            return objectType.IsAssignableFrom(typeof(List<FlightExtended>));
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            //load the JArray
            JArray jArray = JArray.Load(reader);

            //iterate over the JArray and extract each object
            List<FlightExtended> flightsExtended = new List<FlightExtended>();
            foreach (JToken jToken in jArray)
            {
                FlightExtended flightExtended;
                // The check looks only at the property name, which must match exactly, including
                // case.
                if (jToken["TrafficControlTime"] != null)
                {
                    flightExtended = jToken.ToObject<FlightExtendedTechnical>(serializer);
                }
                else
                {
                    flightExtended = jToken.ToObject<FlightExtendedCabin>(serializer);
                }
                flightsExtended.Add(flightExtended);
            }
            //return the array of our flightsExtended
            return flightsExtended;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
        }
    }
}
