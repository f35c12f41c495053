/*
 * Flat flight record with optional passenger counts, station weather strings and departure and
 * arrival times, plus two read-only properties that turn a time and its type label into display
 * text.
 */
using System;

namespace Gardaria.Employee.Notify.Entities.DataModel.Old
{
    public class FlightInformation
    {
        public int? FlightNumber { get; set; }
        public string AircraftRegistrationId { get; set; }
        public string DepartureStation { get; set; }

        public string ArrivalStation { get; set; }

        /// <summary>
        /// Nullable counts: null means the value was not provided, which is distinct from zero.
        /// </summary>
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

        /// <summary>
        /// TSAT and CTOT are kept here as raw strings, not as DateTime values.
        /// </summary>
        public string TSAT { get; set; }

        public string CTOT { get; set; }

        /// <summary>
        /// Formats the departure as 24-hour HH:mm followed by the type in parentheses, e.g. 07:45
        /// with type "A" gives "07:45 (A)"; a null type gives "07:45 ()" and no time gives an empty
        /// string.
        /// </summary>
        public string FormatedDepartureTime
        {
            get
            {
                if (DepartureTime.HasValue)
                {
                    return $"{DepartureTime.Value:HH:mm} ({DepartureTimeType})";
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Same format as the departure text, built from ArrivalTime and ArrivalTimeType.
        /// </summary>
        public string FormatedArrivalTime
        {
            get
            {
                if (ArrivalTime.HasValue)
                {
                    return $"{ArrivalTime.Value:HH:mm} ({ArrivalTimeType})";
                }
                return string.Empty;
            }
        }
    }
}
