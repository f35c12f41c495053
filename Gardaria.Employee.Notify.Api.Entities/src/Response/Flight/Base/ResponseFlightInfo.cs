/*
 * Holds the flight key fields that ResponseFlightExtended inherits and that FillCommonInfo reads
 * when it maps a flight.
 */
using System;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Flight.Base
{
    public class ResponseFlightInfo
    {
        public DateTime OperationDate { get; set; }
        public short CarrierIndex { get; set; }
        public short FlightNumber { get; set; }
        public string LegCode { get; set; }
        public string Departure { get; set; }
    }
}
