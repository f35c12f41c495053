/*
 * Identifies one flight leg by number, operation date, departure, leg code and carrier.
 */
using System;

namespace Gardaria.Employee.Notify.Api.Entities.Request.FlightReport
{
    public class FlightIdDto
    {
        public int FlightNumber { get; set; }
        public DateTime OperationDate { get; set; }
        public string Departure { get; set; }
        public string LegCode { get; set; }
        public string Carrier { get; set; }
        public override string ToString()
        {
            // Joins all five fields with no separator, and OperationDate uses DateTime.ToString's
            // culture-dependent default format.
            return FlightNumber.ToString() + OperationDate.ToString() + Departure + LegCode + Carrier;
        }
    }
}
