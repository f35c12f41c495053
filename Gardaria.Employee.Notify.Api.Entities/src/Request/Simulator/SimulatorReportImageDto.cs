/*
 * One attached file for a simulator report, with its content as a string and its kind as a
 * SimulatorFileType.
 */
using System.Diagnostics.CodeAnalysis;
using Gardaria.Employee.Notify.Entities.DataModel.Simulator;

namespace Gardaria.Employee.Notify.Api.Entities.Request.Simulator
{
    [ExcludeFromCodeCoverage]
    public class SimulatorReportImageDto
    {
        public string Content { get; set; }

        public SimulatorFileType Type { get; set; }
    }
}
