/*
 * A trainer's stored route check for one flight, holding the reports for the trainees on that
 * flight; the flight and the reports are kept as text blobs.
 */
using System;
using System.Collections.Generic;
using SQLiteNetExtensions.Attributes;
using WelsaLin.Domain.Base;

namespace WelsaLin.Domain.CabinAnnualRouteCheck.ValueObject
{
    public class CabinAnnualRouteCheckEvaluation : BaseEntity
    {
        /// <summary>
        /// Named result codes kept alongside the entity.
        /// </summary>
        public const int FlightNotFoundErrorCode = 400;

        public const int CrewNotFoundWarningCode = 0;

        [TextBlob(nameof(FlightBlobbed))]
        public Flight Flight { get; set; }

        public string FlightBlobbed { get; set; }

        public int TrainerId { get; set; }

        [TextBlob(nameof(ReportsBlobbed))]
        public IEnumerable<CabinAnnualRouteCheckReport> Reports { get; set; }

        public string ReportsBlobbed { get; set; }

        /// <summary>
        /// Separate from the inherited LastUpdateUtc, which the constructor sets automatically.
        /// </summary>
        public DateTime CreatedOn { get; set; }
    }
}
