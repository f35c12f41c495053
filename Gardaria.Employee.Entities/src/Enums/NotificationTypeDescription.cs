/*
 * Maps a NotificationType to the text of its Description attribute, falling back to the member
 * name or to a default key.
 */
using System.ComponentModel;
using System.Reflection;

namespace Gardaria.Employee.Entities.Enums
{
    public static class NotificationTypeDescription
    {
        private const string DefaultNotification = "notification_default";

        public static string Get(NotificationType value)
        {
            // Undefined values, such as (NotificationType)999, format as '999', find no field and
            // return the default key.
            var fi = value.GetType().GetField(value.ToString());
            if (fi == null)
            {
                return DefaultNotification;
            }

            DescriptionAttribute[] attributes =
                (DescriptionAttribute[]) fi.GetCustomAttributes(typeof(DescriptionAttribute), false);

            if (attributes != null && attributes.Length > 0)
            {
                return attributes[0].Description;
            }
            return value.ToString();
        }
    }
}
