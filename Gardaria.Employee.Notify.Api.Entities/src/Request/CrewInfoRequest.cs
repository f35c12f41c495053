/*
 * Carries one crew member's account name as its only value.
 */
using System.Diagnostics.CodeAnalysis;

namespace Gardaria.Employee.Notify.Api.Entities.Request
{
    [ExcludeFromCodeCoverage]
    public class CrewInfoRequest
    {
        public string CrewMemberADAccountName { get; set; }
    }
}
