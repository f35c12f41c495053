/*
 * Abstract base of every calendar activity. It holds the common JSON-mapped fields, the group
 * constants and list fields kept as SQLite text blobs, and it derives start and end times from
 * Planifications. The first and last entries by list position give the bounds, so callers keep the
 * list in time order. The BeginActivity and EndActivity times go through CalendarSettings
 * conversion, while the Utc times are the raw stored values. Each subclass must supply
 * IsNavigableActivity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelsaLin.Domain.Calendar.JsonConverters;
using Newtonsoft.Json;
using SQLiteNetExtensions.Attributes;

namespace WelsaLin.Domain.Calendar.ValueObject.Base
{
    /// <summary>
    /// Represents an Activity
    /// </summary>
    public abstract class Activity
    {
        /// <summary>
        /// Name of the JSON key that carries Group; the constants below are group values. "Ground
        /// Activity" contains a space, so string matches must include it.
        /// </summary>
        public const string Property = "group";
        public const string UnGroupedGroupValue = "UnGrouped";
        public const string RestGroupValue = "Rest";
        public const string AirplaneGroupValue = "Flight";
        public const string ElearningGroupValue = "Elearning";
        public const string SimulatorGroupValue = "Simulator";
        public const string StandByGroupValue = "StandBy";
        public const string GroundTrainingGroupValue = "GroundTraining";
        public const string LeaveGroupValue = "Leave";
        public const string SickGroupValue = "Sick";
        public const string DisabledGroupValue = "Disabled";
        public const string ReservedGroupValue = "Reserved";
        public const string IncidenceGroupValue = "Incidence";
        public const string GenericGroundGroupValue = "GenericGround";
        public const string HolidaysGroupValue = "Holidays";
        public const string GroundActivityGroupValue = "Ground Activity";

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

        [TextBlob(nameof(PlanificationsBlobbed))]
        public virtual List<Planification> Planifications { get; set; }

        public string PlanificationsBlobbed { get; set; }

        [TextBlob(nameof(DescriptionKeysBlobbed))]
        public List<string> DescriptionKeys { get; set; }

        public string DescriptionKeysBlobbed { get; set; }

        [TextBlob(nameof(DescriptionValuesBlobbed))]
        public List<string> DescriptionValues { get; set; }

        public string DescriptionValuesBlobbed { get; set; }

        /// <summary>
        /// Returns default(DateTime) when the list is empty and throws when it is null. Otherwise
        /// it returns the first planification's begin, converted by the current settings.
        /// </summary>
        public virtual DateTime BeginActivity
        {
            get
            {
                if (!Planifications.Any())
                {
                    return new DateTime();
                }

                return Planifications.First().BeginBySettings;
            }
        }

        public virtual DateTime EndActivity
        {
            get
            {
                if (!Planifications.Any())
                {
                    return new DateTime();
                }

                return Planifications.Last().EndBySettings;
            }
        }

        /// <summary>
        /// For example, settings-adjusted times of 08:00 to 14:30 give 06:30. An empty list gives
        /// zero, because both bounds are default.
        /// </summary>
        public virtual TimeSpan TotalTime => EndActivity - BeginActivity;

        /// <summary>
        /// Compares only the day-of-month of the adjusted times, so 23:00 on the 3rd to 01:00 on
        /// the 4th gives true.
        /// </summary>
        public bool IsMoreThanOneDayActivity => BeginActivity.Day != EndActivity.Day;

        /// <summary>
        /// Utc When the activity starts.
        /// </summary>
        public virtual DateTime UtcBeginActivity
        {
            get
            {
                if (!Planifications.Any())
                {
                    return new DateTime();
                }

                // Raw stored Begin without any offset. SimulatorActivity uses the matching
                // UtcEndActivity to place its End entry.
                return Planifications.First().Begin;
            }
        }

        /// <summary>
        /// Utc When the activity ends.
        /// </summary>
        public virtual DateTime UtcEndActivity
        {
            get
            {
                if (!Planifications.Any())
                {
                    return new DateTime();
                }

                return Planifications.Last().End;
            }
        }

        public abstract bool IsNavigableActivity { get; }
    }
}
