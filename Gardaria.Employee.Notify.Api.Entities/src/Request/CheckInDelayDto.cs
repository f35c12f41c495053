/*
 * Records one check-in delay: the crew member, the delay length as a TimeSpan, the day, a
 * free-text reason and the creation time.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Gardaria.Employee.Notify.Api.Entities.Request
{
    [ExcludeFromCodeCoverage]
    public class CheckInDelayDto
    {
        public int CrewId { get; set; }
        public TimeSpan Time { get; set; }
        public DateTime Date { get; set; }
        public string Reason { get; set; }
        public DateTime CreatedOn { get; set; }
    }
}
