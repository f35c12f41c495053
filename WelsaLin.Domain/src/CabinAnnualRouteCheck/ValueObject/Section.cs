/*
 * A questionnaire section stored in SQLite, with its questions and its nested subsections kept as
 * text blobs. Freshness uses LastUpdateUtc. Empty sets that value to default, so IsEmpty is true
 * and IsExpired is true for it. Otherwise the section expires 1440 minutes after its update when
 * IsPro is true, and after 5 minutes when it is false.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using SQLiteNetExtensions.Attributes;
using Gardaria.Employee.Entities.Models;
using WelsaLin.Domain.Base;

namespace WelsaLin.Domain.CabinAnnualRouteCheck.ValueObject
{
    public class Section : BaseEntity
    {
        public string Code { get; set; }

        public string Title { get; set; }

        public byte DisplayOrder { get; set; }

        [TextBlob(nameof(QuestionsBlobbed))]
        public IEnumerable<Question> Questions { get; set; }

        public string QuestionsBlobbed { get; set; }

        [TextBlob(nameof(SubSectionsBlobbed))]
        public IEnumerable<Section> SubSections { get; set; }

        public string SubSectionsBlobbed { get; set; }

        public static Section Empty => new Section() { LastUpdateUtc = default };

        [JsonIgnore]
        public bool IsEmpty => LastUpdateUtc.Equals(default);

        [JsonIgnore]
        public int MinutesToExpireData => AppConfiguration.Instance.IsPro ? 1440 : 5;

        [JsonIgnore]
        public bool IsExpired => LastUpdateUtc.AddMinutes(MinutesToExpireData) < System.DateTime.UtcNow;
    }
}
