/*
 * Crew member record for a flight with identity, rank and training codes, contact fields, and the
 * photo as raw bytes with its optional update date.
 */
using System;

namespace Gardaria.Employee.Notify.Entities.DataModel.Old
{
    public class FlightTripulation
    {
        public int CrewId { get; set; }

        public string FullName { get; set; }

        public string Name { get; set; }

        public string RankCode { get; set; }

        public string TrainingCode { get; set; }

        public byte[] Photo { get; set; }

        public string Email { get; set; }

        public string Phone { get; set; }

        public DateTime? PhotoUpdateDate { get; set; }
    }
}
