/*
 * Stored record of an aircraft registration with its flights and its Hil entries. Each list is
 * kept in a TextBlob text column. Hil and FlightInfo also derive from NotifyBaseEntity, but within
 * this record they are written inside those blob columns.
 */
using System;
using System.Collections.Generic;
using SQLiteNetExtensions.Attributes;
using Gardaria.Employee.Notify.Entities.DataModel.Base;
using Gardaria.Employee.Notify.Entities.Enums;

namespace Gardaria.Employee.Notify.Entities.DataModel
{
    public class DeferredAirCraft : NotifyBaseEntity
    {
        public string AircraftRegistration { get; set; }
        [TextBlob(nameof(FlightInfosBlobbed))]
        public IEnumerable<FlightInfo> FlightInfos { get; set; }
        public string FlightInfosBlobbed { get; set; }
        [TextBlob(nameof(HilsBlobbed))]
        public IEnumerable<Hil> Hils { get; set; }
        public string HilsBlobbed { get; set; }
    }
    
    /// <summary>
    /// One Hil entry with its MelItem and CdlItem references, category, defect text, HilType and an
    /// optional expected date.
    /// </summary>
    public class Hil : NotifyBaseEntity
    {
        public string MelItem { get; set; }
        public string CdlItem { get; set; }
        public string CategoryDescription { get; set; }
        public HilType HilType { get; set; }
        public string DefectDescription { get; set; }
        public string Category { get; set; }
        /// <summary>
        /// Nullable, so an entry may have no expected date.
        /// </summary>
        public DateTime? ExpectedDate { get; set; }
        public short Order { get; set; }

    }

    /// <summary>
    /// Flight number and date pair attached to a deferred aircraft record.
    /// </summary>
    public class FlightInfo : NotifyBaseEntity
    {
        public string FlightNumber { get; set; }
        public DateTime FlightDate { get; set; }
    }
}
