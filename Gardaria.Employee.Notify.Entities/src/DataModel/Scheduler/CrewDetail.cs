/*
 * Common crew member data inherited by the flight, ground and simulator crew detail types; Photo
 * is a string here, unlike the byte array in FlightTripulation.
 */
using System;
using System.Collections.Generic;

namespace Gardaria.Employee.Notify.Entities.DataModel.Scheduler
{
    public class CrewDetail
    {
        public int CrewId { get; set; }
        public string FullName { get; set; }
        public string Name { get; set; }
        public string RankCode { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
        public string TrainingCode { get; set; }
        public DateTime? PhotoUpdateDate { get; set; }
        public List<string> Categories { get; set; }
        public string Photo { get; set; }
    }
}
