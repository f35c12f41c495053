/*
 * Delay within a category, holding its category id and sub-delays; every field is copied
 * one-to-one into a Delay, so SubDelays must be non-null.
 */
using System.Collections.Generic;

namespace Gardaria.Employee.Notify.Api.Entities.Request.FlightReport
{
    public class DelayDto
    {
        public short Id { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public short DelayCategoryId { get; set; }
        public IList<SubDelayDto> SubDelays { get; set; }
    }
}
