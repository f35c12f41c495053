namespace Gardaria.Employee.Notify.MVVM.Models.Enums
{
    /// <summary>
    /// State of a hop-on request.
    /// </summary>
    public enum HopOnStatus
    {
        Pending,
        Rejected,
        Approved,

        /// <summary>
        /// A request that ended without approval: the same state as Rejected.
        /// </summary>
        Closed = Rejected
    }
}
