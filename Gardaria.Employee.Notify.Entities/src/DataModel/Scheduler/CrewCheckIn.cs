/*
 * Check-in of one crew member: id, optional check-in time and base.
 */
using System;

namespace Gardaria.Employee.Notify.Entities.DataModel.Scheduler
{
    public class CrewCheckIn
    {
        public int CrewId { get; set; }
        public DateTime? CheckInTime { get; set; }
        public string Base { get; set; }
    }
}
