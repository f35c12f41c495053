using System;

namespace Gardaria.Employee.Notify.Api.Entities.Response
{
    /// <summary>
    /// Flight report settings: how long after a flight its personal report may still be sent.
    /// </summary>
    public class FlightReportConfigurationDto
    {
        public TimeSpan TimeLimitToSend { get; set; }
    }
}
