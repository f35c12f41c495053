/*
 * Holds one crew member's identity, rank, training code, contact details and photo bytes.
 * PhotoUpdateDate is optional. Categories has no initializer, so it is null until something
 * assigns it.
 */
using System;
using System.Collections.Generic;

namespace Gardaria.Employee.Staff.MVVM.Models
{
    public class FlightTripulation
    {
        #region Public

        public int CrewId { get; set; }
        public string FullName { get; set; }
        public string Name { get; set; }
        public string RankCode { get; set; }
        public string TrainingCode { get; set; }
        public byte[] Photo { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public DateTime? PhotoUpdateDate { get; set; }
        public bool IsFirstJump { get; set; }
        public List<string> Categories { get; set; }

        #endregion
    }
}
