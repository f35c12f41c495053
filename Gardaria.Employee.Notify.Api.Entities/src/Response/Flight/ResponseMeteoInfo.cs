/*
 * Holds four strings for the arrival and departure Metar and Tafor texts, carried as they are
 * without parsing.
 */
namespace Gardaria.Employee.Notify.Api.Entities.Response.Flight
{
    public class ResponseMeteoInfo
    {
        public string MetarArrival { get; set; }
        public string TaforArrival { get; set; }
        public string MetarDeparture { get; set; }
        public string TaforDeparture { get; set; }
    }
}
