/*
 * Simulator device name together with its description.
 */
using System.Diagnostics.CodeAnalysis;

namespace Gardaria.Employee.Notify.Api.Entities.Request.Simulator
{
    [ExcludeFromCodeCoverage]
    public class Facility
    {
        public string Device { get; set; }

        public string Description { get; set; }
    }
}
