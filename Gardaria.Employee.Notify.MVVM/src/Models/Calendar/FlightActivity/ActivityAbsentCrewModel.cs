/*
 * Bundles a flight activity, its current flight and the chosen absent crew, and turns them into a
 * lack-of-crew handover.
 */
using System.Collections.Generic;
using System.Linq;
using WelsaLin.Domain.Calendar.ValueObject.Activities;
using WelsaLin.Domain.Flights.ValueObject.Base;
using WelsaLin.Domain.Handover.ValueObject;

namespace Gardaria.Employee.Notify.MVVM.Models.Calendar.FlightActivity
{
    public class ActivityAbsentCrewModel
    {
        public WelsaLin.Domain.Calendar.ValueObject.Activities.FlightActivity Activity { get; set; }
        public FlightExtended CurrentFlight { get; set; }
        public bool IsUserCaptain { get; set; }
        public IEnumerable<AbsentCrewModel> Crews { get; set; }
    }

    public static class ActivityAbsentCrewModelExtensions
    {
        /// <summary>
        /// Builds the lack-of-crew report under the flight whose crew list it was sent from.
        /// </summary>
        public static Handover ToHandoverEntity(this ActivityAbsentCrewModel model)
        {
            var flight = model.CurrentFlight;
            // Aggregate without a seed throws on an empty sequence, so Crews needs at least one
            // entry; two crew give "NameA (1), NameB (2)".
            var crewsDescription = model.Crews.Select(c => string.Format("{0} ({1})", c.Name, c.CrewId)).Aggregate((f, s) => f + ", " + s).ToString();
            // ScheduledTimeOfDeparture must have a value; the title has the form VY<number>
            // <departure>-<arrival> STD HH:mm LACK OF CREW.
            var title = string.Format("VY{0} {1}-{2} STD {3:HH:mm} LACK OF CREW", flight.FlightNumber, flight.Departure, flight.Arrival, flight.ScheduledTimeOfDeparture.Value);
            return new Handover { Title = title, Description = crewsDescription };
        }

    }
}
