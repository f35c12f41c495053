/*
 * A rotation, given by its code, number and date, with its list of flights.
 */
using System;
using System.Collections.Generic;

namespace WelsaLin.Domain.Calendar.ValueObject.Activities.Flight
{
    public class RotationDetails
    {
        public string RotationCode { get; set; }

        public long RotationNumber { get; set; }

        public DateTime RotationDate { get; set; }

        public List<RotationFlight> RotationFlights { get; set; }
    }
}
