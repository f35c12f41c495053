using System.Collections.Generic;
using System.Linq;

namespace Gardaria.Employee.Notify.Entities.DataModel.Old
{
    /// <summary>
    /// The crew of one flight in the older format.
    /// </summary>
    public class FlightCrew
    {
        public const string CAPTAIN = "CP";

        /// <summary>
        /// Gets or sets Crew
        /// </summary>
        public IEnumerable<Crew> Crews { get; set; }

        /// <summary>
        /// Gets or sets FlightDate	
        /// </summary>
        public string FlightDate { get; set; }

        /// <summary>
        /// Gets or sets FlightNumber	
        /// </summary>
        public int FlightNumber { get; set; }

        /// <summary>
        /// Gets or sets Departure	
        /// </summary>
        public string Departure { get; set; }

        /// <summary>
        /// Gets or sets LegCode	
        /// </summary>
        public string LegCode { get; set; }

        /// <summary>
        /// Gets or sets Carrier	
        /// </summary>
        public int Carrier { get; set; }

        /// <summary>
        /// Gets or sets PilotInCommand
        /// </summary>
        public string PilotInCommand { get; set; }

        /// <summary>
        /// Gets or sets PilotPhoneNumber
        /// </summary>
        public string PilotPhoneNumber { get; set; }

        /// <summary>
        /// Gets or sets PilotEmail
        /// </summary>
        public string PilotEmail { get; set; }

        /// <summary>
        /// Gets or sets AircraftType
        /// </summary>
        public string AircraftType { get; set; }

        /// <summary>
        /// Returns null for a null or empty list. Returns { id } when a captain has an id above
        /// zero, and { 0 } otherwise.
        /// </summary>
        public static int[] GetCaptain(IEnumerable<Crew> list)
        {
            if (list == null || !list.Any())
            {
                return null;
            }

            // Only the first crew member with rank "CP" is considered.
            var captain = list.FirstOrDefault(c => c.Rank == CAPTAIN);
            // int.Parse throws if CrewId is not numeric, and ArgumentNullException if it is null.
            if (captain != null && int.Parse(captain.CrewId) > 0)
            {
                return new [] { int.Parse(captain.CrewId) };
            }

            // A one-element array holding 0, so callers can tell "no captain" apart from "no crew"
            // (null).
            return new int[1];
        }
    }
}
