/*
 * Four free-text strings, one Metar and one Tafor value for each of arrival and departure.
 */
namespace Gardaria.Employee.Notify.Entities.DataModel.Flight
{
    public class MeteoInfo
    {
        public string MetarArrival { get; set; }
        public string TaforArrival { get; set; }
        public string MetarDeparture { get; set; }
        public string TaforDeparture { get; set; }
    }
}
