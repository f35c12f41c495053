/*
 * Simulator course identified by a code, with a description.
 */
using System.Diagnostics.CodeAnalysis;

namespace Gardaria.Employee.Notify.Api.Entities.Request.Simulator
{
    [ExcludeFromCodeCoverage]
    public class Course
    {
        public string Code { get; set; }

        public string Description { get; set; }
    }
}
