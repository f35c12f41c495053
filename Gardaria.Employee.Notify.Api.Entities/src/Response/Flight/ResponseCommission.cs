/*
 * Holds two optional float values, Target and SuperTarget, either of which may be null.
 */
namespace Gardaria.Employee.Notify.Api.Entities.Response.Flight
{
    public class ResponseCommission
    {
        public float? Target { get; set; }
        public float? SuperTarget { get; set; }
    }
}
