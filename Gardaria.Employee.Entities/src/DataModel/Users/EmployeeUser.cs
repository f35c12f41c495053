using System;
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Entities.DataModel.Base;
using SQLiteNetExtensions.Attributes;

namespace Gardaria.Employee.Entities.DataModel.Users
{
    /// <summary>
    /// The signed-in employee as the user info endpoint returns it and as it is stored locally:
    /// the identity claims, the push topics and the crew and staff profiles. Only one user is
    /// stored at a time.
    /// </summary>
    public class EmployeeUser : BaseEntity
    {
        #region Constructors
        /// <summary>
        /// A fresh null user, for callers that need a user object while nobody is signed in.
        /// </summary>
        public static EmployeeUser NullEmployeeUser => new NullEmployeeUser();
        #endregion
        #region Properties
        public string Email { get; set; }
        public string Name { get; set; }
        public string Surname { get; set; }
        public string Gender { get; set; }
        /// <summary>
        /// Professional group, e.g. "PILOTOS" or "TCPS".
        /// </summary>
        public string Range { get; set; }
        public string RangeCode { get; set; }
        public string RangeDescription { get; set; }
        public string Base { get; set; }
        public string DNI { get; set; }
        public string CountryContract { get; set; }
        /// <summary>
        /// Crew position code, e.g. "CP" or "FO".
        /// </summary>
        public string Role { get; set; }

        /// <summary>
        /// Crew users go to the crew (Notify) area, everyone else to the staff area.
        /// </summary>
        public virtual bool IsCrew { get; set; }

        public DateTime LastSyncUtcDateTime { get; set; }

        /// <summary>
        /// Push topics the user is subscribed to; stored as text in TopicsBlobbed.
        /// </summary>
        [TextBlob(nameof(TopicsBlobbed))]
        public List<string> Topics { get; set; }
        public string TopicsBlobbed { get; set; }

        /// <summary>
        /// Crew profile, null for staff users; stored as text in CrewDataBlobbed.
        /// </summary>
        [TextBlob(nameof(CrewDataBlobbed))]
        public CrewData CrewData { get; set; }
        public string CrewDataBlobbed { get; set; }

        /// <summary>
        /// Staff profile, null until the staff info is loaded; stored as text in StaffDataBlobbed.
        /// </summary>
        [TextBlob(nameof(StaffDataBlobbed))]
        public StaffData StaffData { get; set; }
        public string StaffDataBlobbed { get; set; }
        #endregion
        #region Public Methods
        /// <summary>
        /// The user's email, falling back to the crew and then the staff profile; null when none
        /// has one.
        /// </summary>
        public string GetEmail()
        {
            return !string.IsNullOrEmpty(this.Email) ? this.Email
                : !string.IsNullOrEmpty(this.CrewData?.Email) ? this.CrewData.Email
                : this.StaffData?.Email;
        }

        /// <summary>
        /// The part of the email before '@', e.g. "jdoe" for "jdoe@gardaria.com"; null when there
        /// is no email.
        /// </summary>
        public string GetEmailWithNoDomain()
        {
            return this.GetEmail()?.Split('@').FirstOrDefault();
        }
        #endregion
    }
}
