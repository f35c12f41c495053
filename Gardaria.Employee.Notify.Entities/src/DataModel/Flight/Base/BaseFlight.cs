using System;
using Gardaria.Employee.Notify.Entities.DataModel.Base;

namespace Gardaria.Employee.Notify.Entities.DataModel.Flight.Base
{
    /// <summary>
    /// Key fields shared by all flights. A leg is identified by date, carrier, flight number, leg
    /// code and departure.
    /// </summary>
    public class BaseFlight : NotifyBaseEntity
    {
        /// <summary>
        /// OperationDate.
        /// </summary>
        public DateTime OperationDate { get; set; }

        /// <summary>
        /// CarrierIndex.
        /// </summary>
        public short CarrierIndex { get; set; }

        /// <summary>
        /// FlightNumber.
        /// </summary>
        public short FlightNumber { get; set; }

        /// <summary>
        /// LegCode.
        /// </summary>
        public string LegCode { get; set; }

        /// <summary>
        /// Departure.
        /// </summary>
        public string Departure { get; set; }
    }
}
