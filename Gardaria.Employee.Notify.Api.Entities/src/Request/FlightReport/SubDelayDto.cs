/*
 * Sub-delay under a delay, with its parent DelayId, a code string and a numeric CodeId.
 */
namespace Gardaria.Employee.Notify.Api.Entities.Request.FlightReport
{
    public class SubDelayDto
    {
        public short DelayId { get; set; }
        public string Code { get; set; }
        public int CodeId { get; set; }
        public string Description { get; set; }
    }
}
