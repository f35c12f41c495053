using WelsaLin.Domain.Base;

namespace WelsaLin.Domain.Common.ValueObject.PhotoCrew
{
    /// <summary>
    /// Photo of a crew member, keyed by CrewId.
    /// </summary>
    public class PhotoCrew : BaseEntity
    {
        /// <summary>
        /// Id of crew
        /// </summary>
        public int CrewId { get; set; }

        /// <summary>
        /// Picture of the crew member
        /// </summary>
        public string Photo { get; set; }
    }
}
