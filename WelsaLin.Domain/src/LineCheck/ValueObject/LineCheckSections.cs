using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using SQLiteNetExtensions.Attributes;
using WelsaLin.Domain.Base;
using Gardaria.Employee.Entities.Models;

namespace WelsaLin.Domain.LineCheck.ValueObject
{
    /// <summary>
    /// The cached line-check form: every section, stored as a text blob, with an expiry.
    /// </summary>
    public class LineCheckSections : BaseEntity
    {
        [TextBlob(nameof(LineCheckSectionListBlobbed))]
        public List<LineCheckSection> LineCheckSectionList { get; set; }

        public string LineCheckSectionListBlobbed { get; set; }

        /// <summary>
        /// No sections and a default LastUpdateUtc, so it reads as empty and expired.
        /// </summary>
        public static LineCheckSections Empty => new LineCheckSections { LastUpdateUtc = default, LineCheckSectionList = new List<LineCheckSection>() };

        [JsonIgnore]
        public override bool IsEmpty => LineCheckSectionList == null || LineCheckSectionList.Count == 0;

        [JsonIgnore]
        public int MinutesToExpireData => AppConfiguration.Instance.IsPro ? 24 * 60 : 5;

        [JsonIgnore]
        public bool IsExpired => LastUpdateUtc.AddMinutes(MinutesToExpireData) < DateTime.UtcNow;
    }
}
