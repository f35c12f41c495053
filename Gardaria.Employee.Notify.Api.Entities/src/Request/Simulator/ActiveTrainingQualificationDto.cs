/*
 * One active training qualification of a trainee, given by id, code and description.
 */
using System.Diagnostics.CodeAnalysis;

namespace Gardaria.Employee.Notify.Api.Entities.Request.Simulator
{
    [ExcludeFromCodeCoverage]
    public class ActiveTrainingQualificationDto
    {
        public int Id { get; set; }

        public string Code { get; set; }

        public string Description { get; set; }
    }
}
