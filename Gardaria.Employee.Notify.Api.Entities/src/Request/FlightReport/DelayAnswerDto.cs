/*
 * One delay entry: its duration, the category and delay ids, and an optional sub-delay id that
 * stays null when absent.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Gardaria.Employee.Notify.Api.Entities.Request.FlightReport
{
    [ExcludeFromCodeCoverage]
    public class DelayAnswerDto
    {
        public TimeSpan DelayTime { get; set; }
        public short CategoryId { get; set; }
        public short DelayId { get; set; }
        public short? SubDelayId { get; set; }
    }
}
