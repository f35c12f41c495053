/*
 * Pilot for a simulator session: id, name, licence number, rank with its validity dates, email and
 * session type.
 */
using System.Diagnostics.CodeAnalysis;

namespace Gardaria.Employee.Notify.Api.Entities.Request.SIMRequest
{
    [ExcludeFromCodeCoverage]
    public class PilotSimRequest
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string LicenseNumber { get; set; }
        public CrewRank Rank { get; set; }
        public string Email { get; set; }
        public string SessionType { get; set; }
    }
}
