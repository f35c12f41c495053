using System.Collections.Generic;

namespace WelsaLin.Domain.FlightReport.ValueObject.Questions
{
    /// <summary>
    /// A group of delay codes shown to the user as "code - description".
    /// </summary>
    public class Category
    {
        #region Properties

        /// <summary>
        /// Gets or sets Id of the delay
        /// </summary>
        public short Id { get; set; }

        /// <summary>
        /// Gets or sets code of the delay
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Gets or sets description of the delay
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets items for the delay category
        /// </summary>
        public IList<Delay> Delays { get; set; }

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
