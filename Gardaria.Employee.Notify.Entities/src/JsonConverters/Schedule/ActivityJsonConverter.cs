/*
 * Newtonsoft.Json converter that reads a JSON array of schedule activities into a List of Activity
 * subclasses. It picks each element's concrete type from that element's Group property. CanWrite
 * is false, so Json.NET serializes the list normally and never calls WriteJson.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SQLiteNetExtensions.Attributes;
using Gardaria.Employee.Notify.Entities.DataModel.Scheduler.Activities;
using Gardaria.Employee.Notify.Entities.DataModel.Scheduler.Base;
using Gardaria.Employee.Notify.Entities.Enums;

namespace Gardaria.Employee.Notify.Entities.JsonConverters.Schedule
{
    public class ActivityJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            // IsAssignableFrom lets this serve any declared type that a List<Activity> fits into,
            // such as IEnumerable<Activity> or IList<Activity>.
            return objectType.IsAssignableFrom(typeof(List<Activity>));
        }

        public override bool CanWrite => false;

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Loads the whole array at once; the current token must be an array.
            JArray jsonArray = JArray.Load(reader);
            List<Activity> activityList = new List<Activity>();

            foreach (JToken jsonToken in jsonArray)
            {
                // Every element needs a Group property; a missing one leaves the indexer null and
                // ToString throws.
                switch(jsonToken["Group"].ToString()) 
                {
                    // Passing serializer keeps the caller's settings and converters for each
                    // element.
                    case "Flight": activityList.Add(jsonToken.ToObject<FlightActivity>(serializer)); break;
                    case "Elearning": activityList.Add(jsonToken.ToObject<ElearningActivity>(serializer)); break;
                    case "Simulator": activityList.Add(jsonToken.ToObject<SimulatorActivity>(serializer)); break;
                    case "Ground Activity": activityList.Add(jsonToken.ToObject<GroundActivity>(serializer)); break;
                    // Any other Group value, including a different casing of a known one, becomes
                    // OtherActivity.
                    default: activityList.Add(jsonToken.ToObject<OtherActivity>(serializer)); break;
                }
            }
            return activityList;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}
