/*
 * Flight option with airports as strings, a flight number, Seats, Departure and Arrival times,
 * display text, Duration and Timetable text, PricePerPax and SoldStandBy.
 */
namespace Gardaria.Employee.Staff.Entities.Models
{
    using System;

    public class FlightInfoModel
    {
        #region Public Properties

        public string DepartureAirport { get; set; }

        public string ArrivalAirport { get; set; }

        public string FlightNumber { get; set; }

        public int Seats { get; set; }

        public DateTime Departure { get; set; }

        public DateTime Arrival { get; set; }

        public string DisplayInfo { get; set; }

        public string Duration { get; set; }

        public decimal PricePerPax { get; set; }

        public string Timetable { get; set; }

        public long SoldStandBy { get; set; }

        #endregion Public Properties
    }
}
