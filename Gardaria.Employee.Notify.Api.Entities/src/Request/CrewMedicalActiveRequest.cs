/*
 * Adds nothing to the base, and only the parameterless constructor exists here.
 */
using System.Diagnostics.CodeAnalysis;

namespace Gardaria.Employee.Notify.Api.Entities.Request
{
    [ExcludeFromCodeCoverage]
    public class CrewMedicalActiveRequest : DischargedCrewMedicalLeaveRequest
    {
    }
}
