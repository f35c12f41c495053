namespace WelsaLin.Domain.FlightReport.ValueObject.Questions
{
    /// <summary>
    /// A finer reason under a delay, linked to it by DelayId.
    /// </summary>
    public class SubDelay
    {

        #region Properties

        /// <summary>
        /// Gets or sets sub delay number
        /// </summary>
        public short DelayId { get; set; }

        /// <summary>
        /// Gets or sets code
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Gets or sets code identifier
        /// </summary>
        public int CodeId { get; set; }

        /// <summary>
        /// Gets or sets description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Shows the code and description joined by " - ".
        /// </summary>
        public string DescriptionFormatted
        {
            get
            {
                return Code + " - " + Description;
            }
        }

        #endregion

    }
}
