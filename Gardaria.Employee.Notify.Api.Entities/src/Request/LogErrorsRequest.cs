/*
 * Has the same error fields as LogErrorDto except ReportName, in a different order.
 * DateTimeOfError is DateTime.MinValue when not set.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Gardaria.Employee.Notify.Api.Entities.Request
{
    [ExcludeFromCodeCoverage]
    public class LogErrorsRequest
    {
        public int CrewId { get; set; }
        public string URL { get; set; }
        public string RequestBody { get; set; }
        public string Action { get; set; }
        public string AppVersion { get; set; }
        public int ResponseCode { get; set; }
        public string ResponseBody { get; set; }
        public string RequestHeader { get; set; }
        public DateTime DateTimeOfError { get; set; }
    }
}
