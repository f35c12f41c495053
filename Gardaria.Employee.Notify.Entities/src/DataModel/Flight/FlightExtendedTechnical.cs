/*
 * Extends a flight with traffic-control times and weather strings; SQLiteNetExtensions TextBlob
 * serialization keeps each object in its paired string property.
 */
using SQLiteNetExtensions.Attributes;
using Gardaria.Employee.Notify.Entities.DataModel.Flight.Base;

namespace Gardaria.Employee.Notify.Entities.DataModel.Flight
{
    public class FlightExtendedTechnical : FlightExtended
    {
        [TextBlob(nameof(TrafficControlTimeBlobbed))]
        public FlightTrafficControlTime TrafficControlTime { get; set; }
        public string TrafficControlTimeBlobbed { get; set; }

        [TextBlob(nameof(MeteoInfoBlobbed))]
        public MeteoInfo MeteoInfo { get; set; }
        public string MeteoInfoBlobbed { get; set; }
    }
}
