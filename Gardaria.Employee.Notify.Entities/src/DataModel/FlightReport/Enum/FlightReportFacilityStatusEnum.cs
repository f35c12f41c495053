namespace Gardaria.Employee.Notify.Entities.DataModel.FlightReport.Enum
{
    /// <summary>
    /// Returned by FlightReportFacility.Status.
    /// </summary>
    public enum FlightReportFacilityStatusEnum
    {
        Revision,
        Pending,
        Sent,
        Error,
        Modified,

        /// <summary>
        /// Changed on the device and not saved yet (the screen model's status while it has changes).
        /// </summary>
        Updated,

        /// <summary>
        /// Already notified; from then on only the pilot in command may edit it.
        /// </summary>
        Notified,

        /// <summary>
        /// Completed with changes and not sent yet; the same value as Revision.
        /// </summary>
        PendingToSend = Revision
    }
}
