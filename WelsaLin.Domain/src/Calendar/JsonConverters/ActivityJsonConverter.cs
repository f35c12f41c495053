/*
 * Reads a JSON array of calendar activities into a List<Activity>, choosing a concrete Activity
 * subclass for each element from its "group" value. Writing is turned off, so Json.NET serialises
 * activities in its normal way and this converter only takes part in reading. Each element is
 * deserialised with the caller's serializer, so that serializer's settings and any other
 * registered converters apply to the element's own properties. The order of the elements is kept.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using WelsaLin.Domain.Calendar.ValueObject.Activities;
using WelsaLin.Domain.Calendar.ValueObject.Base;

namespace WelsaLin.Domain.Calendar.JsonConverters
{
    public class ActivityJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            // True for List<Activity> and for any type it can be assigned to, such as
            // IEnumerable<Activity>, IList<Activity> or object; false for other list types such as
            // List<FlightActivity>.
            return objectType.IsAssignableFrom(typeof(List<Activity>));
        }

        /// <summary>
        /// With CanWrite false, Json.NET does not call WriteJson and writes the value itself.
        /// </summary>
        public override bool CanWrite => false;

        /// <summary>
        /// The reader must be positioned at a JSON array, because JArray.Load fails on anything
        /// else.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            //load the JArray
            JArray jArray = JArray.Load(reader);

            //iterate over the JArray and extract each object
            List<Activity> activities = new List<Activity>();
            foreach (JToken jToken in jArray)
            {
                // Every element must be an object with a "group" property: the indexer returns
                // null for a missing key, and calling ToString on it then throws. The matching is
                // exact and case-sensitive, so "rest" does not select RestActivity.
                switch(jToken["group"].ToString()) {
                    case "UnGrouped":
                        activities.Add(jToken.ToObject<UnGroupedActivity>(serializer));
                        break;
                    case "Rest":
                        activities.Add(jToken.ToObject<RestActivity>(serializer));
                        break;
                    case "Flight":
                        activities.Add(jToken.ToObject<FlightActivity>(serializer));
                        break;
                    case "Elearning":
                        activities.Add(jToken.ToObject<ElearningActivity>(serializer));
                        break;
                    case "Simulator":
                        activities.Add(jToken.ToObject<SimulatorActivity>(serializer));
                        break;
                    case "StandBy":
                        activities.Add(jToken.ToObject<StandbyActivity>(serializer));
                        break;
                    case "GroundTraining":
                        activities.Add(jToken.ToObject<GroundActivity>(serializer));
                        break;
                    case "Leave":
                        activities.Add(jToken.ToObject<LeaveActivity>(serializer));
                        break;
                    case "Sick":
                        activities.Add(jToken.ToObject<SickActivity>(serializer));
                        break;
                    case "Disabled":
                        activities.Add(jToken.ToObject<DisabledActivity>(serializer));
                        break;
                    case "Reserved":
                        activities.Add(jToken.ToObject<ReservedActivity>(serializer));
                        break;
                    case "Incidence":
                        activities.Add(jToken.ToObject<IncidenceActivity>(serializer));
                        break;
                    case "GenericGround":
                        activities.Add(jToken.ToObject<GenericGroundActivity>(serializer));
                        break;
                    case "Holidays":
                        activities.Add(jToken.ToObject<HolidaysActivity>(serializer));
                        break;
                    // Any unlisted group still yields an element, as an OtherActivity, so the
                    // returned list has the same count as the JSON array.
                    default:
                        activities.Add(jToken.ToObject<OtherActivity>(serializer));
                        break;
                }
            }
            //return the read objects
            return activities;
        }

        /// <summary>
        /// Left empty because CanWrite is false.
        /// </summary>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
        }
    }
}
