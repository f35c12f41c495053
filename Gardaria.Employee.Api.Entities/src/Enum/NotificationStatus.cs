namespace Gardaria.Employee.Api.Entities.Enum
{
    /// <summary>
    /// Starts at 1, so a default 0 status is not a defined member.
    /// </summary>
    public enum NotificationStatus
    {
        Pending = 1, 
        Sent, 
        Completed,
        /// <summary>
        /// Delivered to the user but not opened yet; the converter marks such messages as new.
        /// </summary>
        Unread
    }
}
