/*
 * Stores a draft report's type name and text.
 */
using WelsaLin.Domain.Base;

namespace WelsaLin.Domain.Draft
{
    public class DraftReport : BaseEntity
    {
        public string ReportTypeName { get; set; }
        public string Report { get; set; }
        /// <summary>
        /// A single shared instance; changing it changes Empty everywhere.
        /// </summary>
        public static DraftReport Empty = new DraftReport
        {
            ReportTypeName = string.Empty,
            Report = string.Empty,
        };
    }
}
