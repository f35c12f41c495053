/*
 * Defines the abstract base of every calendar activity response and turns each one into its domain
 * activity. ToEntity picks a type-specific mapper by runtime type, and that mapper sets only its
 * own kind's fields. FillCommonInformation then copies the shared fields, converts the
 * planifications and gives them the activity color. FormatDescription splits the free-text
 * description into parallel key and value lists. The concrete subtype is chosen earlier, by
 * ResponseActivityConverter, from the JSON group field.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Notify.Api.Entities.Response.Calendar.Activities.Base.Activity;
using WelsaLin.Domain.Calendar.ValueObject.Activities;
using WelsaLin.Domain.Calendar.ValueObject.Base;
using ActivityEntity = WelsaLin.Domain.Calendar.ValueObject.Base.Activity;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Calendar.Activities.Base
{
    public abstract class ResponseActivity
    {
        #region Properties
        [JsonProperty("title")]
        public string Title { get; set; }
        [JsonProperty("description")]
        public string Description { get; set; }
        [JsonProperty("typeActivity")]
        public string TypeActivity { get; set; }
        [JsonProperty("isAllDayEvent")]
        public bool IsAllDayEvent { get; set; }
        [JsonProperty("group")]
        public string Group { get; set; }
        [JsonProperty("color")]
        public string Color { get; set; }
        public List<ResponsePlanification> Planifications { get; set; }
        #endregion

        #region Ctors
        protected ResponseActivity()
        {

        }
        #endregion
    }

    public static class ResponseActivityExtensions
    {
        #region Methods
        /// <summary>
        /// A null input gives null instead of throwing. Otherwise the list is built eagerly, with
        /// one ToEntity call per item.
        /// </summary>
        public static IEnumerable<ActivityEntity> ToEntities(this IEnumerable<ResponseActivity> context)
        {
            return context?.Select(x => x.ToEntity()).ToList();
        }

        public static ActivityEntity ToEntity(this ResponseActivity context)
        {
            ActivityEntity activity = null;

            // The type patterns are tested from top to bottom and the first match wins. Each
            // mapper returns a new domain object that holds only its type's own fields.
            switch (context)
            {
                case ResponseUnGroupedActivity unGroupedActivity:
                    activity = unGroupedActivity.ToUnGroupedActivityEntity();
                    break;
                case ResponseRestActivity restActivity:
                    activity = restActivity.ToRestActivityEntity();
                    break;
                case ResponseFlightActivity flightActivity:
                    activity = flightActivity.ToFlightEntity();
                    break;
                case ResponseElearningActivity elearningActivity:
                    activity = elearningActivity.ToElearningActivityEntity();
                    break;
                case ResponseSimulatorActivity simulatorActivity:
                    activity = simulatorActivity.ToSimulatorActivityEntity();
                    break;
                case ResponseStandByActivity standByActivity:
                    activity = standByActivity.ToStandbyActivityEntity();
                    break;
                case ResponseGroundActivity groundActivity:
                    activity = groundActivity.ToGroundTrainingActivityEntity();
                    break;
                case ResponseLeaveActivity leaveActivity:
                    activity = leaveActivity.ToLeaveActivityEntity();
                    break;
                case ResponseSickActivity sickActivity:
                    activity = sickActivity.ToSickActivityEntity();
                    break;
                case ResponseDisabledActivity disabledActivity:
                    activity = disabledActivity.ToDisabledActivityEntity();
                    break;
                case ResponseReservedActivity reservedActivity:
                    activity = reservedActivity.ToReservedActivityEntity();
                    break;
                case ResponseIncidenceActivity incidenceActivity:
                    activity = incidenceActivity.ToIncidenceActivityEntity();
                    break;
                case ResponseGenericGroundActivity genericGroundActivity:
                    activity = genericGroundActivity.ToGenericGroundActivityEntity();
                    break;
                case ResponseHolidaysActivity holidaysActivity:
                    activity = holidaysActivity.ToHolidaysActivityEntity();
                    break;
                case ResponseOtherActivity otherActivity:
                    activity = otherActivity.ToOtherActivityEntity();
                    break;
            }

            FillCommonInformation(activity, context);
            return activity;
        }

        /// <summary>
        /// Copies the fields that every activity shares. Description is kept raw and is also split
        /// by FormatDescription into DescriptionKeys and DescriptionValues.
        /// </summary>
        public static void FillCommonInformation(ActivityEntity activity, ResponseActivity response)
        {
            activity.Title = response.Title;
            // ToList materializes the lazy ToEntities result, which List.ForEach below needs, so
            // the color loop runs over stored items rather than a rebuilt projection.
            activity.Planifications = response.Planifications?.ToEntities().ToList();
            activity.TypeActivity = response.TypeActivity;
            activity.Color = response.Color;
            activity.Group = response.Group;
            activity.IsAllDayEvent = response.IsAllDayEvent;
            activity.Description = response.Description;
            FormatDescription(activity, response.Description);
            // This must follow the Color assignment, because each planification copies the
            // activity's color.
            activity.Planifications?.ForEach(p =>
            {
                p.Color = activity.Color;
            });
        }

        /// <summary>
        /// Normalizes the text, splits it into segments on "---", and splits each segment at its
        /// first colon into parallel keys and values. Example: "Gate:---A1---Note" becomes
        /// "Gate:A1---Note", which gives keys ["Gate:", "Note"] and values ["A1", " "].
        /// </summary>
        private static void FormatDescription(ActivityEntity activity, string desc)
        {
            // Null or blank text leaves DescriptionKeys and DescriptionValues untouched.
            if (string.IsNullOrEmpty(desc) || string.IsNullOrWhiteSpace(desc))
            {
                return;
            }

            // The replacements run in order, before the split. Labels ending in ":---" lose the
            // separator, so label and value stay in one segment. "Inicio training:---" instead
            // moves the separator in front, so that label starts its own segment.
            desc = desc.Replace("Memo-1:---", "Memo-1: ");
            desc = desc.Replace("Inicio training:---", "---Inicio training:");
            desc = desc.Replace("Finalización training:---", "Finalización training:");
            desc = desc.Replace("Memo-1:---", "Memo-1: ");
            desc = desc.Replace("Memo-2:---", "Memo-2: ");
            desc = desc.Replace("Memo-3:---", "Memo-3: ");
            desc = desc.Replace("Memo-4:---", "Memo-4: ");
            desc = desc.Replace("del vuelo", "del vuelo:"); // a veces nos llega asi: Código del vuelo EHA123 y necesitamos que venga asi: Código del vuelo: EHA123
            desc = desc.Replace("del Vuelo", "del vuelo:"); // a veces nos llega asi: Código del Vuelo EHA123 y necesitamos que venga asi: Código del vuelo: EHA123
            desc = desc.Replace("Posicional ---", "Posicional:");
            // This catch-all runs last so that the specific forms above are rewritten first.
            desc = desc.Replace(":---", ":");

            List<string> keys = new List<string>();
            List<string> values = new List<string>();

            var list = desc.Split(new string[] { "---" }, System.StringSplitOptions.None);

            if (list.Length == 1)
            {
                // When there is no separator, the whole text becomes one key, even if it has a
                // colon, and the value is a single space. The trims remove spaces only.
                keys.Add(list[0].TrimStart(' ').TrimEnd(' '));
                values.Add(" ");
            }
            else
            {
                foreach (var item in list)
                {
                    // Empty segments are skipped, such as the one before a leading "---" or
                    // between two adjacent separators.
                    if (string.IsNullOrEmpty(item))
                    {
                        continue;
                    }

                    var divideInfo = item.Split(':');

                    if (divideInfo.Length > 1)
                    {
                        // Only the first colon splits, and the key keeps that colon. Example:
                        // "Inicio training:10:00" gives the key "Inicio training:" and the value
                        // "10:00".
                        var index = item.IndexOf(':') + 1;

                        keys.Add(item.Substring(0, index).TrimStart(' ').TrimEnd(' '));
                        values.Add(item.Substring(index, item.Length - index).TrimStart(' ').TrimEnd(' '));
                    }
                    else if (divideInfo.Length == 1)
                    {
                        // A segment without a colon becomes a key with a single-space value. Split
                        // never returns an empty array, so every non-empty segment adds one key
                        // and one value.
                        keys.Add(item.TrimStart(' ').TrimEnd(' '));
                        values.Add(" ");
                    }
                }
            }


            activity.DescriptionKeys = keys;
            activity.DescriptionValues = values;
        }
        #endregion
    }
}
