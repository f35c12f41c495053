/*
 * Passenger counts for a flight, which ToEntity maps into the domain Paxs.
 */
namespace Gardaria.Employee.Notify.Api.Entities.Response.Flight
{
    public class ResponsePaxs
    {
        public int TotalPassengers { get; set; }
        public int Expected { get; set; }
        public int Men { get; set; }
        public int Women { get; set; }
        public int Children { get; set; }
        public int Baby { get; set; }
        public int StandBy { get; set; }
        public int OtherPassengers { get; set; }
    }

    public static class ResponsePaxsExtensions
    {
        /// <summary>
        /// Copies Baby, Children, TotalPassengers and Expected into a new Paxs. It dereferences
        /// context without a null check, and the counts are taken as given.
        /// </summary>
        public static WelsaLin.Domain.Flights.ValueObject.Paxs ToEntity(this ResponsePaxs context) =>
            new WelsaLin.Domain.Flights.ValueObject.Paxs
            {
                Baby = context.Baby,
                Children = context.Children,
                TotalPassengers = context.TotalPassengers,
                Expected = context.Expected
            };
    }
}
