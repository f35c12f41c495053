/*
 * Vibration report for one flight. It holds the captain and first officer crew ids, aircraft,
 * flight number, operation date as a string, flight conditions, two readings per engine, where and
 * how the vibration was felt, the controls and manoeuvres involved, and comments. Nullable values
 * stay null when unset and can be told apart from 0 or false, while the plain bool and int fields
 * default to false and 0.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Gardaria.Employee.Notify.Api.Entities.Request.Vibration_Request
{
    [ExcludeFromCodeCoverage]
    public class VibrationReportRequest
        {
            public VibrationReportRequest()
            {
                 // Only this list is made non-null on construction. FlightPhase and AffectedArea
                 // start as null, so readers have to check them.
                 FlightControlOscillationOn = Enumerable.Empty<string>().ToList();
            }

            public int CaptainCrewId { get; set; }

            public int FirstOfficerCrewId { get; set; }

            public string AircraftRegistration { get; set; }

            public string FlightNumber { get; set; }

            public string OperationDate { get; set; }

            public int? GrossWeight { get; set; }

            public int? Alt { get; set; }

            public int Speed { get; set; }

            public float? Engine1VibrationParameter1 { get; set; }

            public float? Engine1VibrationParameter2 { get; set; }

            public float? Engine2VibrationParameter1 { get; set; }

            public float? Engine2VibrationParameter2 { get; set; }

            public bool? AirTurbulence { get; set; }

            public bool? Lg { get; set; }

            public string SlatFlapPosition { get; set; }

            public bool FlightControlOscillation { get; set; }

            public string AffectedAreaSpecificLocation { get; set; }

            public bool Noise { get; set; }

            public bool? RumblingNoise { get; set; }

            public string VibrationIntensity { get; set; }

            public string VibrationFelt { get; set; }

            public bool? Thrust { get; set; }

            public bool? Altitude { get; set; }

            public bool? Turn { get; set; }

            public bool? AirbrakesExtension { get; set; }

            public bool? Pitch { get; set; }

            public bool? Yaw { get; set; }

            public bool? Roll { get; set; }

            public string Comments { get; set; }

            public List<string> FlightPhase { get; set; }

            public List<string> FlightControlOscillationOn { get; set; }

            public List<string> AffectedArea { get; set; }

            /// <summary>
            /// CrewId is held separately from CaptainCrewId and FirstOfficerCrewId.
            /// </summary>
            public int CrewId { get; set; }
        }
}
