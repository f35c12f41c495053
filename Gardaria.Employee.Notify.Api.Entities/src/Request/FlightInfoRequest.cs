/*
 * Identifies one flight leg by operation date, carrier index, flight number, leg code and
 * departure. Carrier index and flight number are 16-bit shorts.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Gardaria.Employee.Notify.Api.Entities.Request
{
    [ExcludeFromCodeCoverage]
    public class FlightInfoRequest
    {
        public DateTime OperationDate { get; set; }
        public short CarrierIndex { get; set; }
        public short FlightNumber { get; set; }
        public string LegCode { get; set; }
        public string Departure { get; set; }
    }
}
