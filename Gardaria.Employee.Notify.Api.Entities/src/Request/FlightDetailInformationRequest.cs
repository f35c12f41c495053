/*
 * Identifies a flight by number, departure, carrier and leg code. Setting FlightDate also rebuilds
 * a private date string of the form year-month-dayT00:00:00.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Gardaria.Employee.Notify.Api.Entities.Request
{
    [ExcludeFromCodeCoverage]
    public class FlightDetailInformationRequest
    {
        private DateTime? _flightDateTime;
        private string _date;

        public string FlightNumber { get; set; }
        public string Departure { get; set; }
        public int Carrier { get; set; }
        public string LegCode { get; set; }
        public DateTime? FlightDate
        {
            get { return _flightDateTime; }
            set { 
                _flightDateTime = value;
                // Month and day are zero-padded, so month 3 and day 5 give -03-05. A null
                // FlightDate leaves every part empty and yields --T00:00:00.
                _date = $"{_flightDateTime?.Year}-{_flightDateTime?.Month:00}-{_flightDateTime?.Day:00}T00:00:00";
            }
        }

    }
}
