using System;
using System.Collections.Generic;

namespace WelsaLin.Domain.Handover.ValueObject
{
    /// <summary>
    /// Criteria for searching handover tasks; a null list or date leaves that criterion out.
    /// </summary>
    public class Filter
    {
        public IEnumerable<int> CrewIdList { get; set; }

        /// <summary>
        /// Numeric values of <see cref="Enum.Status"/>.
        /// </summary>
        public IEnumerable<int> StatusList { get; set; }

        /// <summary>
        /// Ids of the service's categories.
        /// </summary>
        public IEnumerable<short> CategoriesList { get; set; }

        public IEnumerable<string> FlightNumberList { get; set; }

        public DateTime? BeginDate { get; set; }

        public DateTime? EndDate { get; set; }
    }
}
