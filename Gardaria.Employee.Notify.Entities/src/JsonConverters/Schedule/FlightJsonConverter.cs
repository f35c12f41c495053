/*
 * Newtonsoft.Json converter that reads an array of flights into a List of FlightExtended. It picks
 * the subclass for each element by whether that element has a Comments property. Writing is turned
 * off through CanWrite.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Gardaria.Employee.Notify.Entities.DataModel.Flight;
using Gardaria.Employee.Notify.Entities.DataModel.Flight.Base;

namespace Gardaria.Employee.Notify.Entities.JsonConverters.Schedule
{
    public class FlightJsonConverter : JsonConverter
    {
        private const string CommentsProperty = "Comments";
        public override bool CanWrite => false;

        public override bool CanConvert(Type objectType)
        {
            // Matches any declared type a List<FlightExtended> can be assigned to, such as
            // IEnumerable<FlightExtended>.
            return objectType.IsAssignableFrom(typeof(List<FlightExtended>));
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            JArray jsonArray = JArray.Load(reader);
            List<FlightExtended> flightList = new List<FlightExtended>();

            foreach (JToken jsonToken in jsonArray)
            {              
                // Elements with Comments become FlightExtendedCabin, and all others become
                // FlightExtendedTechnical; the cast gives both branches the common base type.
                var flightExtended = jsonToken[CommentsProperty] == null ? (FlightExtended)jsonToken.ToObject<FlightExtendedTechnical>(serializer) : jsonToken.ToObject<FlightExtendedCabin>(serializer);
                flightList.Add(flightExtended);
            }
            return flightList;
        }

        /// <summary>
        /// Left empty because CanWrite is false, so Json.NET does not call it when writing.
        /// </summary>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            
        }
    }
}
