namespace Gardaria.Employee.Entities.DataModel
{
    /// <summary>
    /// Values are fixed numbers; keep them when reordering because stored or passed values depend
    /// on them.
    /// </summary>
    public enum CalendarReminderMethod
    {
        /**
           * Alert reminders may be displayed by the provider using a default method.
           */

        Default = 0,

        /**
           * Alert reminders are displayed in the application.
           */

        Alert = 1,

        /**
           * If supported by the sync adapter, email reminders are sent by a provider.
           */

        Email = 2,

        /**
           * Sms reminders are not supported.  Calendar provider and sync adapters will not
           * allow you to use this constant.
           */

        Sms = 3,

        /**
           * Reserved for future use.
           */

        Notification = 4
    }
}
