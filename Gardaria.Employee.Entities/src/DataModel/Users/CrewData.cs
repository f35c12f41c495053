/*
 * Holds a crew member's profile and derives role and reload flags from Rank, LastUpdateUtc and the
 * qualification codes.
 */
using System;
using System.Collections.Generic;
using Gardaria.Employee.Entities.Enums;

namespace Gardaria.Employee.Entities.DataModel.Users
{
    public class CrewData
    {
        public int CrewId { get; set; }
        public string Check { get; set; }
        public string FullName { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
        public string Base { get; set; }
        public IEnumerable<BaseTimeZoneVariation> BaseTimeZoneVariation { get; set; }
        public string LicenseNumber { get; set; }
        public string Rank { get; set; }
        public byte[] Photo { get; set; }
        public List<int> TrainingQualifications { get; set; }
        public string Passport { get; set; }
        public string Nif { get; set; }
        public DateTime LastUpdateUtc { get; set; }

        /// <summary>
        /// Exact, case-sensitive match of 'CP' or 'FO'; a null Rank gives false.
        /// </summary>
        public bool IsTechnical => this.Rank != null &&  (this.Rank.Equals("CP") || this.Rank.Equals("FO"));
        public bool IsCapitain => this.Rank == "CP";
        /// <summary>
        /// True when the last update is a day or more before DateTime.Now, so the default DateTime
        /// always qualifies.
        /// </summary>
        public bool HasToReloadData => this.LastUpdateUtc <= DateTime.Now.AddDays(-1);
        /// <summary>
        /// False when the list is null.
        /// </summary>
        public bool IsOperationalSupervisor => this.TrainingQualifications != null && this.TrainingQualifications.Contains(35);
    }
}
