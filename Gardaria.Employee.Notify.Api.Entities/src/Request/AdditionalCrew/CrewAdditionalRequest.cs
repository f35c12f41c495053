/*
 * Crew member attached to an additional-crew request: a numeric CrewId plus Chequeo, Rank and
 * Photo strings.
 */
namespace Gardaria.Employee.Notify.Api.Entities.Request.AdditionalCrew
{
    public class CrewAdditionalRequest
    {
        public int CrewId { get; set; }
        public string Chequeo { get; set; }
        public string Rank { get; set; }
        public string Photo { get; set; }
    }
}
