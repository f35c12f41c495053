/*
 * Flat route data for one uncrewed duty: ids, dates, bases, position, pairing and route names, an
 * overnight count and a maximum assign date, with no behaviour.
 */
using System;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Hop
{

    /// <summary>
    /// Class implemented to basic Hop On Route Response
    /// </summary>
    public class HopOnRouteDto
    {
        public int UncrewedPublishedDutyId { get; set; }
        public DateTime DutyDate { get; set; }
        public DateTime DutyEnd { get; set; }
        public string Status { get; set; }
        public string RequiredPosition { get; set; }
        public string CrewBase { get; set; }
        public string PairingBase { get; set; }
        public string RouteName { get; set; }
        public string Pairing { get; set; }
        /// <summary>
        /// The non-nullable DateTime fields default to DateTime.MinValue when they are not set, so
        /// a missing value reads as that date rather than null.
        /// </summary>
        public DateTime UpdateDate { get; set; }
        public DateTime ReportTime { get; set; }
        public string UserName { get; set; }
        public int Overnights { get; set; }
        public DateTime MaxAssignDate { get; set; }
        public string UncrewedDutyKey { get; set; }
    }
}
