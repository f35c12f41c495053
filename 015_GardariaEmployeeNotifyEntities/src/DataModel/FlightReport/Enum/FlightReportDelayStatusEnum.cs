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
        Modified,

        /// <summary>
        /// A delay section still waiting for the crew's declaration; the same value as Pending.
        /// </summary>
        NoChange = Pending
    }
}
