/*
 * Carries a crew id, an activity date, and a rotation number and date for crew schedule queries.
 */
using System;

namespace Gardaria.Employee.Notify.DL.Filters
{
    public class CrewScheduleFilter
    {
        public int CrewId { get; set; }

        public DateTime ActivityDate { get; set; }

        public long RotationNumber { get; set; }

        public DateTime RotationDate { get; set; }
    }
}
