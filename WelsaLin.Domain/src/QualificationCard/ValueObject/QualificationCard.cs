using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using SQLiteNetExtensions.Attributes;
using WelsaLin.Domain.Base;
using Gardaria.Employee.Entities.Models;

namespace WelsaLin.Domain.QualificationCard.ValueObject
{
    /// <summary>
    /// The crew member's qualification card: its courses, stored as a text blob and cached with an
    /// expiry.
    /// </summary>
    public class QualificationCard : BaseEntity
    {
        [TextBlob(nameof(CourseListBlobbed))]
        public IEnumerable<Course> CourseList { get; set; }

        public string CourseListBlobbed { get; set; }

        /// <summary>
        /// No courses and a default LastUpdateUtc, so it reads as empty and expired.
        /// </summary>
        public static QualificationCard Empty => new QualificationCard { LastUpdateUtc = default, CourseList = Enumerable.Empty<Course>() };

        [JsonIgnore]
        public override bool IsEmpty => CourseList == null || !CourseList.Any();

        [JsonIgnore]
        public int MinutesToExpireData => AppConfiguration.Instance.IsPro ? 24 * 60 : 5;

        [JsonIgnore]
        public bool IsExpired => LastUpdateUtc.AddMinutes(MinutesToExpireData) < DateTime.UtcNow;
    }
}
