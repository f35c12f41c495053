using System;
using WelsaLin.Domain.Calendar.ValueObject.Settings;

namespace WelsaLin.Domain.Calendar.ValueObject.Base
{
    /// <summary>
    /// One timed segment of an activity, with times in UTC.
    /// </summary>
    public class Planification
    {
        /// <summary>
        /// Utc When the planification starts.
        /// </summary>
        public DateTime Begin { get; set; }

        /// <summary>
        /// Utc When the planification ends.
        /// </summary>
        public DateTime End { get; set; }

        public string Title { get; set; }

        public int Order { get; set; }

        public string Color { get; set; }

        /// <summary>
        /// Airport offset added when the display zone is airport time.
        /// </summary>
        public TimeSpan OffSet { get; set; }

        /// <summary>
        /// End minus Begin, so it is positive whenever End is after Begin.
        /// </summary>
        public TimeSpan Duration => End - Begin;

        public virtual DateTime BeginBySettings => Begin.ToSettingsDateTime(OffSet);

        public virtual DateTime EndBySettings => End.ToSettingsDateTime(OffSet);
    }
}
