namespace Gardaria.Employee.Droid
{
    /// <summary>
    /// Messages the app sends through the messaging center about notifications: the list of
    /// notifications changed, and the notifications page should load them again.
    /// </summary>
    public static class NotificationsChangeConstants
    {
        public const string NotificationsChange = "NotificationsChange";
        public const string ActionLoadNotifications = "ActionLoadNotifications";
    }
}
