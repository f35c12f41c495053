namespace Gardaria.Employee.Notify.Entities.DataModel.FlightReport.Enum
{
    /// <summary>
    /// Like the facility status, but NotDelay marks flights without a delay.
    /// </summary>
    public enum FlightReportDelayStatusEnum
    {
        Revision,
        Pending,
        Sent,
        Error,
        NotDelay,
        Modified
    }
}
