/*
 * A questionnaire section for the improvement check, stored in SQLite. Its questions and its
 * nested SectionCcic subsections are kept as text blobs in columns named with "Improvement", which
 * keeps them apart from the route check Section. Empty sets LastUpdateUtc to default, which makes
 * IsEmpty and IsExpired true. Otherwise the data expires after 1440 minutes when IsPro is true,
 * and after 5 minutes when it is false.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using SQLiteNetExtensions.Attributes;
using Gardaria.Employee.Entities.Models;
using WelsaLin.Domain.Base;

namespace WelsaLin.Domain.CabinCrewImprovementCheck.ValueObject
{
    public class SectionCcic : BaseEntity
    {
        public string Code { get; set; }

        public string Text { get; set; }

        public byte DisplayOrder { get; set; }

        [TextBlob(nameof(QuestionsImprovementBlobbed))]
        public IEnumerable<Question> Questions { get; set; }

        public string QuestionsImprovementBlobbed { get; set; }

        [TextBlob(nameof(SubSectionsImprovementBlobbed))]
        public IEnumerable<SectionCcic> SubSections { get; set; }

        public string SubSectionsImprovementBlobbed { get; set; }

        public static SectionCcic Empty => new SectionCcic() { LastUpdateUtc = default };

        [JsonIgnore]
        public bool IsEmpty => LastUpdateUtc.Equals(default);

        [JsonIgnore]
        public int MinutesToExpireData => AppConfiguration.Instance.IsPro ? 1440 : 5;

        [JsonIgnore]
        public bool IsExpired => LastUpdateUtc.AddMinutes(MinutesToExpireData) < System.DateTime.UtcNow;
    }
}
