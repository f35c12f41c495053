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
        NoChange = Pending,

        /// <summary>
        /// Changed on the device and not saved yet (the screen model's status while it has changes).
        /// Numbered after Modified, since the alias above would otherwise make it equal to Sent.
        /// </summary>
        Edited = Modified + 1,

        /// <summary>
        /// The declared delay time goes beyond the delay of the flight.
        /// </summary>
        Extended,

        /// <summary>
        /// Completed with changes and not sent yet; the same value as Revision.
        /// </summary>
        PendingToSend = Revision,

        /// <summary>
        /// The ATD is informed and the flight has no delay, so nothing needs justifying; the same
        /// value as NotDelay.
        /// </summary>
        NoJustify = NotDelay
    }
}
