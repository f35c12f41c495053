/*
 * Additional-crew request payload naming the flight by number, date, departure and leg code, with
 * the crew member, seat, process step and status nested as separate objects.
 */
using System;

namespace Gardaria.Employee.Notify.Api.Entities.Request.AdditionalCrew
{
    public class AdditionalCrewRequest
    {
        public int Id { get; set; }
        public CrewAdditionalRequest Crew { get; set; }
        public int FlightNumber { get; set; }
        /// <summary>
        /// FlightDate is plain text, while CreatedOn is a DateTime.
        /// </summary>
        public string FlightDate { get; set; }
        public DateTime CreatedOn { get; set; }
        public string Departure { get; set; }
        public string LegCode { get; set; }
        public AdditionalCrewSeatRequest Seat { get; set; }
        public AdditionalCrewProcessRequest Process { get; set; }
        public AdditionalCrewStatusRequest Status { get; set; }
    }
}
