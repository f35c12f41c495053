/*
 * A failed client call as captured: the URL, request header and body, action, app version, crew
 * id, report name, response code and body, and the error time. Unset numbers read as 0.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Gardaria.Employee.Notify.Api.Entities.Request
{
    [ExcludeFromCodeCoverage]
    public class LogErrorDto
    {
        public string URL { get; set; }
        public string RequestHeader { get; set; }
        public string RequestBody { get; set; }
        public string Action { get; set; }
        public string AppVersion { get; set; }
        public int CrewId { get; set; }
        public string ReportName { get; set; }
        public int ResponseCode { get; set; }
        public string ResponseBody { get; set; }
        public DateTime DateTimeOfError { get; set; }
    }
}
