/*
 * Deferred items per aircraft registration: the flights involved and Hil entries with category,
 * defect text and expected date, all stored as text blobs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelsaLin.Domain.Base;
using Newtonsoft.Json;
using SQLiteNetExtensions.Attributes;
using WelsaLin.Domain.Calendar.JsonConverters;
using WelsaLin.Domain.Common.Enums;

namespace WelsaLin.Domain.Calendar.ValueObject.Deferreds
{
    public class Deferred
    {
        public string AircraftRegistration { get; set; }

        [TextBlob(nameof(FlightInfosBlobbed))]
        public IEnumerable<FlightInfo> FlightInfos { get; set; }

        public string FlightInfosBlobbed { get; set; }

        [TextBlob(nameof(HilsBlobbed))]
        public IEnumerable<Hil> Hils { get; set; }

        public string HilsBlobbed { get; set; }

        /// <summary>
        /// For example, flight numbers A1 and B2 give "A1, B2". A null FlightInfos throws.
        /// </summary>
        public string JoinedFlightNumbers => string.Join(", ", FlightInfos.Select(info => { return info.FlightNumber; }));
    }

    public class FlightInfo : BaseEntity
    {
        public string FlightNumber { get; set; }

        public DateTime FlightDate { get; set; }
    }

    public class Hil: BaseEntity
    {
        public string MelItem { get; set; }

        public string CdlItem { get; set; }

        public string CategoryDescription { get; set; }

        public HilType HilType { get; set; }

        public string DefectDescription { get; set; }

        public string Category { get; set; }

        public DateTime? ExpectedDate { get; set; }

        /// <summary>
        /// False when ExpectedDate is null. Otherwise the stored value is compared with UtcNow
        /// without checking its DateTimeKind.
        /// </summary>
        public bool IsExpirated => ExpectedDate != null && DateTime.UtcNow > ExpectedDate.Value;

        public short Order { get; set; }
    }
}
