/*
 * A single signature, held as string content.
 */
using System.Diagnostics.CodeAnalysis;

namespace Gardaria.Employee.Notify.Api.Entities.Request.Simulator
{
    [ExcludeFromCodeCoverage]
    public class SimulatorReportSignatureDto
    {
        public string Content { get; set; }
    }
}
