/*
 * Identifies a trainee by crew id, name, base and rank.
 */
namespace WelsaLin.Domain.CabinAnnualRouteCheck.ValueObject
{
    public class Trainee
    {
        public int CrewId { get; set; }

        public string Name { get; set; }

        public string Base { get; set; }

        public string Rank { get; set; }
    }
}
