using System;
using System.Collections.Generic;

namespace WelsaLin.Domain.MedicalManagement.ValueObject
{
    /// <summary>
    /// A crew member's medical leave: its dates (both days included), country, attached files and
    /// whether it has been discharged.
    /// </summary>
    public class MedicalLeave
    {
        public int Id { get; set; }

        public int CrewId { get; set; }

        public string Country { get; set; }

        public DateTime BeginDate { get; set; }

        public DateTime EndDate { get; set; }

        public DateTime RequestedOn { get; set; }

        public IEnumerable<MedicalLeaveFile> Files { get; set; }

        /// <summary>
        /// Whether crew control is also told about the leave.
        /// </summary>
        public bool NotifyToCrewControl { get; set; }

        public bool IsDischarged { get; set; }

        /// <summary>
        /// Days of leave counting both ends, time of day ignored: 3 to 5 March gives 3.
        /// </summary>
        public int MedicalLeaveDays => (EndDate.Date - BeginDate.Date).Days + 1;

        /// <summary>
        /// The day work resumes: the day after the end date.
        /// </summary>
        public DateTime StartJobDateTime => EndDate.Date.AddDays(1);
    }
}
