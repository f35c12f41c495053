using System.Collections.Generic;

namespace WelsaLin.Domain.LineCheck.ValueObject
{
    /// <summary>
    /// A section of the line-check form for one sector, with its questions.
    /// </summary>
    public class LineCheckSection
    {
        public string Id { get; set; }

        public int DisplayOrder { get; set; }

        public string Code { get; set; }

        public string SectionName { get; set; }

        public string Sector { get; set; }

        public List<LineCheckQuestion> Questions { get; set; }
    }
}
