/*
 * A flight entry in the crew calendar. It holds timing figures as nullable TimeSpans with "hh:mm"
 * display strings, and it stores the flight legs as a JSON text blob for SQLite. ToHandover builds
 * a Handover request from the current crew user. The extensions filter out positional flights or
 * flatten the legs of many activities.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using SQLiteNetExtensions.Attributes;
using WelsaLin.Domain.Calendar.JsonConverters;
using WelsaLin.Domain.Calendar.ValueObject.Base;
using WelsaLin.Domain.Flights.ValueObject.Base;
namespace WelsaLin.Domain.Calendar.ValueObject.Activities
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using JsonConverters;
    using Newtonsoft.Json;
    using Handover.ValueObject;
    using Flights.ValueObject.Base;
    using SQLiteNetExtensions.Attributes;

    /// <summary>
    /// Represents a Flight
    /// </summary>
    public class FlightActivity : Activity
    {
        public bool IsPositional { get; set; }

        /// <summary>
        /// SQLiteNetExtensions writes FlightDetails into FlightDetailsBlobbed and reads it back
        /// from there. JSON goes through FlightJsonConverter instead.
        /// </summary>
        [JsonConverter(typeof(FlightJsonConverter))]
        [TextBlob(nameof(FlightDetailsBlobbed))]
        public IEnumerable<FlightExtended> FlightDetails { get; set; }

        public string FlightDetailsBlobbed { get; set; }

        public TimeSpan? BlockTime { get; set; }

        public TimeSpan? DutyPeriod { get; set; }

        public TimeSpan? FlightDutyPeriod { get; set; }

        public TimeSpan? FlightDutyPeriodMaximum { get; set; }

        public TimeSpan? Margin { get; set; }

        public TimeSpan? Rest { get; set; }

        public bool IsExtended { get; set; }

        /// <summary>
        /// Each Formatted* property shows "-" when its value is null, and otherwise the hours
        /// component and minutes. "hh" drops whole days, so 25h30m prints as "01:30".
        /// </summary>
        public string FormattedBlockTime => BlockTime.HasValue ? $"{BlockTime:hh\\:mm}" : "-";

        public string FormattedDutyPeriod => DutyPeriod.HasValue ? $"{DutyPeriod:hh\\:mm}" : "-";

        public string FormattedFlightDutyPeriod => FlightDutyPeriod.HasValue ? $"{FlightDutyPeriod:hh\\:mm}" : "-";

        public string FormattedFlightDutyPeriodMaximum => FlightDutyPeriodMaximum.HasValue ? $"{FlightDutyPeriodMaximum:hh\\:mm}" : "-";

        public string FormattedMargin => Margin.HasValue ? $"{Margin:hh\\:mm}" : "-";

        public string FormattedRest => Rest.HasValue ? $"{Rest:hh\\:mm}" : "-";

        public override bool IsNavigableActivity => true;

        /// <summary>
        /// Reads only user.CrewData, so a null user or a null CrewData throws
        /// NullReferenceException. The route text is this activity's Title.
        /// </summary>
        public Handover ToHandover(Gardaria.Employee.Entities.DataModel.Users.EmployeeUser user)
        {
            var result = new Handover
            {
                Title = $"CALL ME PLEASE - {user.CrewData.Rank} {user.CrewData.Check} ({user.CrewData.CrewId}) ({user.CrewData.Base})",
                Description = $"ROUTE: {this.Title}",
                CrewId = user.CrewData.CrewId
            };

            return result;
        }
    }


    public static class FlightActivityExtensions
    {
        /// <summary>
        /// Lazy filter that is re-evaluated each time the result is enumerated.
        /// </summary>
        public static IEnumerable<FlightActivity> NotPositionalActivities(this IEnumerable<FlightActivity> flightActivities) => flightActivities.Where(fa => !fa.IsPositional);

        /// <summary>
        /// Only the outer collection is checked at call time. A null FlightDetails on any activity
        /// throws when the result is enumerated. A null predicate returns every leg.
        /// </summary>
        public static IEnumerable<FlightExtended> FlightsDetails(this IEnumerable<FlightActivity> flightActivities, Func<FlightExtended, bool> predicate = null)
        {
            if (flightActivities == null)
            {
                throw new ArgumentNullException(nameof(flightActivities));
            }

            return

                predicate == null
                    ? flightActivities.SelectMany(x => x.FlightDetails)
                    : flightActivities.SelectMany(x => x.FlightDetails).Where(predicate);
        }
    }
}
