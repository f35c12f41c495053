using System;

namespace Gardaria.Employee.Entities.DataModel
{
    public class CalendarEventReminder
    {
        // How often the reminder should be shown before the event. The
        // default value is 1 day.

        public TimeSpan TimeBefore { get; set; } = TimeSpan.FromDays(1);

        // The method by which the reminder should be delivered. The
        // default value is Alert.
        public CalendarReminderMethod Method { get; set; }
            = CalendarReminderMethod.Alert;

        /// <summary>
        /// Two reminders are equal when TimeBefore and Method match. GetHashCode hashes the same
        /// pair, so equal reminders hash alike.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (this == obj)
                return true;
            var reminder = obj as CalendarEventReminder;
            return null != reminder &&
                   TimeBefore == reminder.TimeBefore &&
                   Method == reminder.Method;
        }

        public override int GetHashCode()
        {
            return new Tuple<TimeSpan, CalendarReminderMethod>(
                TimeBefore, Method).GetHashCode();
        }
    }
}
