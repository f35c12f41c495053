/*
 * Error report from one crew member: the application name, a description, and two free strings,
 * DataFile and AppData, with no format enforced.
 */
using System.Diagnostics.CodeAnalysis;

namespace Gardaria.Employee.Notify.Api.Entities.Request
{
    [ExcludeFromCodeCoverage]
    public class ErrorReportRequest
    {
        public int CrewId { get; set; }
        public string Application { get; set; }
        public string Description { get; set; }
        public string DataFile { get; set; }
        public string AppData { get; set; }
    }
}
