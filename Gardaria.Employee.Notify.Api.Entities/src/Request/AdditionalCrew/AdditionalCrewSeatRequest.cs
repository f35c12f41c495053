/*
 * Seat asked for an additional crew member: row number, seat letter and a Transportin flag.
 */
namespace Gardaria.Employee.Notify.Api.Entities.Request.AdditionalCrew
{
    public class AdditionalCrewSeatRequest
    {
        public int Number { get; set; }
        public string Letter { get; set; }
        public bool Transportin { get; set; }
    }
}
