/*
 * XML body for GetFlightInformationByFilter with a flight date string, a filter type and a filter
 * value. The FlightDate setter keeps the date string in step with the DateTime.
 */
using System;
using System.Xml.Serialization;

namespace Gardaria.Employee.Notify.Api.Entities.Request
{
    [XmlRoot(ElementName = "GetFlightInformationByFilter", Namespace = "http://tempuri.org/")]
    public class FlightInformationByFilterRequest
    {
        private DateTime _Flightdate;
        [XmlElement(ElementName = "flightDate")]
        public string Date;
        [XmlElement(ElementName = "filterType")]
        public string FilterType;
        [XmlElement(ElementName = "filter")]
        public string Filter;
        public string FilterName;
        public string Carrier;
        public DateTime FlightDate
        {
            get { return _Flightdate; }
            set { 
                _Flightdate = value;
                // Writes Date as year-MM-ddT00:00:00, so month 7 and day 9 give -07-09. Assigning
                // Date directly does not update FlightDate.
                Date = $"{_Flightdate.Year}-{_Flightdate.Month:00}-{_Flightdate.Day:00}T00:00:00";
            }
        }
    }
}
