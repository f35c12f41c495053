/*
 * Pairs a crew id with a base and a check-in time that may be null.
 */
using System;
namespace WelsaLin.Domain.Calendar.ValueObject
{
    public class CrewCheckIn
    {
        public int CrewId { get; set; }

        public DateTime? CheckInTime { get; set; }

        public string Base { get; set; }
    }
}
