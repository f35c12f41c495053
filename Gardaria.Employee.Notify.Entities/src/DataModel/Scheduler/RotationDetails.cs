/*
 * A rotation identified by code, number and date, together with the flights that make it up.
 */
using System;
using System.Collections.Generic;

namespace Gardaria.Employee.Notify.Entities.DataModel.Scheduler
{
    public class RotationDetails
    {
        public string RotationCode { get; set; }
        public long RotationNumber { get; set; }
        public DateTime RotationDate { get; set; }
        public List<RotationFlight> RotationFlights { get; set; }
    }
}
