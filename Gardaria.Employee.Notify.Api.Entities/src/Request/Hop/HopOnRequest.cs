/*
 * Pairs one crew id with the key of an uncrewed duty.
 */
using System.Diagnostics.CodeAnalysis;

namespace Gardaria.Employee.Notify.Api.Entities.Request.Hop
{
    [ExcludeFromCodeCoverage]
    public class HopOnRequest
    {
        public string UncrewedDutyKey { get; set; }
        public int CrewId { get; set; }
    }
}
