/*
 * Reads a JSON array of calendar activities into a List<ResponseActivity> and picks each element's
 * concrete subclass from its "group" string. ResponseActivityExtensions.ToEntity later switches on
 * the runtime type of these items, so the group name chosen here decides which domain mapper runs.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Calendar.Activities.Base
{
    public class ResponseActivityConverter : JsonConverter
    {
        #region Methods
        public override bool CanConvert(Type objectType)
        {
            // This returns true for any type that a List<ResponseActivity> can be assigned to,
            // such as List<ResponseActivity>, IEnumerable<ResponseActivity> or object. A property
            // of such a type that uses this converter therefore has its whole array read here.
            return objectType.IsAssignableFrom(typeof(List<ResponseActivity>));
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Loads the whole array first so that each element can be inspected before its target
            // type is chosen. The reader must be positioned on an array.
            JArray ja = JArray.Load(reader);

            List<ResponseActivity> responseActivities = new List<ResponseActivity>();

            foreach (var childToken in ja)
            {
                // Matching is exact and case-sensitive. A missing group gives null, which falls to
                // the default branch along with any unlisted or differently cased name.
                switch (childToken["group"]?.ToString())
                {
                    case "UnGrouped":
                        // Passing the serializer applies its settings and converters to the
                        // element, including the subclass's JsonProperty names.
                        responseActivities.Add(childToken.ToObject<ResponseUnGroupedActivity>(serializer));
                        break;

                    case "Rest":
                        responseActivities.Add(childToken.ToObject<ResponseRestActivity>(serializer));
                        break;

                    case "Flight":
                        responseActivities.Add(childToken.ToObject<ResponseFlightActivity>(serializer));
                        break;

                    case "Elearning":
                        responseActivities.Add(childToken.ToObject<ResponseElearningActivity>(serializer));
                        break;

                    case "Simulator":
                        responseActivities.Add(childToken.ToObject<ResponseSimulatorActivity>(serializer));
                        break;

                    case "StandBy":
                        responseActivities.Add(childToken.ToObject<ResponseStandByActivity>(serializer));
                        break;

                    case "GroundTraining":
                        responseActivities.Add(childToken.ToObject<ResponseGroundActivity>(serializer));
                        break;

                    case "Leave":
                        responseActivities.Add(childToken.ToObject<ResponseLeaveActivity>(serializer));
                        break;

                    case "Sick":
                        responseActivities.Add(childToken.ToObject<ResponseSickActivity>(serializer));
                        break;

                    case "Disabled":
                        responseActivities.Add(childToken.ToObject<ResponseDisabledActivity>(serializer));
                        break;

                    case "Reserved":
                        responseActivities.Add(childToken.ToObject<ResponseReservedActivity>(serializer));
                        break;

                    case "Incidence":
                        responseActivities.Add(childToken.ToObject<ResponseIncidenceActivity>(serializer));
                        break;

                    case "GenericGround":
                        responseActivities.Add(childToken.ToObject<ResponseGenericGroundActivity>(serializer));
                        break;

                    case "Holidays":
                        responseActivities.Add(childToken.ToObject<ResponseHolidaysActivity>(serializer));
                        break;

                    default:
                        // ResponseOtherActivity is the catch-all, and it is later mapped through
                        // ToOtherActivityEntity.
                        responseActivities.Add(childToken.ToObject<ResponseOtherActivity>(serializer));
                        break;
                }
            }

            return responseActivities;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
        }

        #endregion
    }
}
