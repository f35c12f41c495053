/*
 * A trainer's stored improvement check for one flight, with per-trainee reports; the flight key
 * and the reports are kept as text blobs in their Blobbed columns.
 */
using System;
using System.Collections.Generic;
using SQLiteNetExtensions.Attributes;
using WelsaLin.Domain.Base;

namespace WelsaLin.Domain.CabinCrewImprovementCheck.ValueObject
{
    public class CabinCrewImprovementCheckEvaluation : BaseEntity
    {
        /// <summary>
        /// Named result codes kept alongside the entity; only the first one is positive.
        /// </summary>
        public const int ReportAlreadyExistsWarning = 501;
        public const int AnErrorOccurred = -201;
        public const int NoReportsFound = -601;
        public const int FlightNotFound = -701;
        public const int CrewNotFoundInFlight = -801;

        /// <summary>
        /// The property is named FlightKeys, but its blob column is FlightBlobbed.
        /// </summary>
        [TextBlob(nameof(FlightBlobbed))]
        public FlightKey FlightKeys { get; set; }

        public string FlightBlobbed { get; set; }

        public int TrainerId { get; set; }

        [TextBlob(nameof(ReportsBlobbed))]
        public IEnumerable<CabinCrewImprovementCheckReport> Reports { get; set; }

        public string ReportsBlobbed { get; set; }

        public DateTime CreatedOn { get; set; }
    }
}
