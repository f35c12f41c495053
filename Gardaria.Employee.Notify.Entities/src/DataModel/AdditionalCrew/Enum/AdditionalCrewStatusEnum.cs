namespace Gardaria.Employee.Notify.Entities.DataModel.AdditionalCrew.Enum
{
    /// <summary>
    /// Starts at 1, so a default of 0 matches no member.
    /// </summary>
    public enum AdditionalCrewStatusEnum
    {
        Pending = 1,
        Rejected,
        Approved,
        Cancelled,

        /// <summary>
        /// A request waiting for a decision; the same value as Pending.
        /// </summary>
        Requested = Pending,

        /// <summary>
        /// A request that was approved; the same value as Approved.
        /// </summary>
        Accepted = Approved,

        /// <summary>
        /// A request whose approval stands; the same value as Approved.
        /// </summary>
        Confirmed = Approved,

        /// <summary>
        /// The same value as Cancelled.
        /// </summary>
        Canceled = Cancelled
    }
}
