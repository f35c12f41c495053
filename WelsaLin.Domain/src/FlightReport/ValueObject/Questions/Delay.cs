using System.Collections.Generic;

namespace WelsaLin.Domain.FlightReport.ValueObject.Questions
{
    /// <summary>
    /// A delay reason within a category, linked to it by DelayCategoryId.
    /// </summary>
    public class Delay
    {

        #region Properties

        /// <summary>
        /// Gets or sets the id of the delay
        /// </summary>
        public short Id { get; set; }

        /// <summary>
        /// Gets or sets the code of the delay
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Gets or sets the description of the delay
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the category of the delay
        /// </summary>
        public short DelayCategoryId { get; set; }

        /// <summary>
        /// Gets or sets sub delay repoted
        /// </summary>
        public IList<SubDelay> SubDelays { get; set; }

        public string DescriptionFormatted
        {
            get
            {
                // Uses Id rather than Code, unlike Category and SubDelay, so it shows for example
                // "12 - Description".
                return string.Format("{0} - {1}", Id, Description);
            }
        }

        #endregion

    }
}
