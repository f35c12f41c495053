/*
 * Extends a flight with a commission object stored as text and with two helpers that choose
 * between actual and estimated times.
 */
using System;
using System.Collections.Generic;
using SQLiteNetExtensions.Attributes;
using Gardaria.Employee.Notify.Entities.DataModel.Flight.Base;

namespace Gardaria.Employee.Notify.Entities.DataModel.Flight
{
    public class FlightExtendedCabin : FlightExtended
    {
        [TextBlob(nameof(CommissionBlobbed))]
        public Commission Commission { get; set; }

        public string CommissionBlobbed { get; set; }

        /// <summary>
        /// Returns Key true with the actual arrival when one exists, otherwise Key false with the
        /// estimated arrival, which may itself be null; e.g. no actual and an estimate of 10:30
        /// gives (false, 10:30).
        /// </summary>
        public KeyValuePair<bool, DateTime?> GetArrivalActualTimeOrDefault()
        {
            if (ActualTimeOfArrival.HasValue)
            {
                return new KeyValuePair<bool, DateTime?>(true, ActualTimeOfArrival);
            }
            return new KeyValuePair<bool, DateTime?>(false, EstimatedTimeOfArrival);
        }

        /// <summary>
        /// Same choice as for arrival, made between the actual and estimated departure times.
        /// </summary>
        public KeyValuePair<bool, DateTime?> GetDepartureActualTimeOrDefault()
        {
            if (ActualTimeOfDeparture.HasValue)
            {
                return new KeyValuePair<bool, DateTime?>(true, ActualTimeOfDeparture);
            }
            return new KeyValuePair<bool, DateTime?>(false, EstimatedTimeOfDeparture);
        }
    }
}
