namespace Gardaria.Employee.Entities.Enums
{
    public enum NotificationStatusEnum
    {
        /// <summary>
        /// Starts at 1, so a default 0 is not a valid status.
        /// </summary>
        Pending = 1,
        Sent = 2,
        Read = 3,
        /// <summary>
        /// Delivered but not opened yet; matches the API's Unread (4).
        /// </summary>
        New = 4
    }
}
