/*
 * Describes one flight for display: flight number, aircraft, stations, expected passenger counts
 * by group, weather reports for both stations, scheduled times and slot codes. Every property is a
 * plain settable value with no checks or defaults, so absent data stays null. Two read-only
 * properties turn the optional departure and arrival times into display strings. They always
 * reflect the current values because they are recomputed on each read.
 */
using System;
using Gardaria.Employee.Staff.Entities.DataModel;
using Gardaria.Employee.Staff.MVVM.Models;

namespace Gardaria.Employee.Staff.MVVM.Models
{
    public class FlightInformation
    {
        #region Public

        public int? FlightNumber { get; set; }
        public string AircraftRegistrationId { get; set; }
        public string DepartureStation { get; set; }
        public string ArrivalStation { get; set; }
        public int? ExpectedChildPax { get; set; }
        public int? ExpectedInfantPax { get; set; }
        public int? ExpectedMenPax { get; set; }
        public int? ExpectedOtherPax { get; set; }
        public int? ExpectedPax { get; set; }
        public int? ExpectedStandByPax { get; set; }
        public int? ExpectedWomenPax { get; set; }
        public string ArrivalStationMETAR { get; set; }
        public string ArrivalStationTAF { get; set; }
        public string DepartureStationMETAR { get; set; }
        public string DepartureStationTAF { get; set; }
        public string AircraftType { get; set; }
        public string AicraftCategories { get; set; }
        public DateTime? DepartureTime { get; set; }
        public string DepartureTimeType { get; set; }
        public DateTime? ArrivalTime { get; set; }
        public string ArrivalTimeType { get; set; }
        public string TSAT { get; set; }
        public string CTOT { get; set; }

        /// <summary>
        /// Yields the 24-hour time followed by DepartureTimeType in parentheses. For example, 14:05
        /// with type "X" gives "14:05 (X)", and a null type gives "14:05 ()". In a .NET custom
        /// format the ':' is the culture's time separator. With no departure time the result is an
        /// empty string.
        /// </summary>
        public string FormatedDepartureTime
        {
            get
            {
                if (DepartureTime.HasValue)
                {
                    return string.Format("{0} ({1})",
                        DepartureTime.Value.ToString("HH:mm"),
                        DepartureTimeType);
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Uses the same rules as FormatedDepartureTime, applied to ArrivalTime and
        /// ArrivalTimeType.
        /// </summary>
        public string FormatedArrivalTime
        {
            get
            {
                if (ArrivalTime.HasValue)
                {
                    return string.Format("{0} ({1})",
                        ArrivalTime.Value.ToString("HH:mm"),
                        ArrivalTimeType);
                }
                return string.Empty;
            }
        }
        #endregion
    }
}
