using System;
using System.Collections.Generic;

namespace Gardaria.Employee.Entities.DataModel
{
    /// <summary>
    /// An event of a device calendar. ExternalID is the key the device calendar gave it, null
    /// until the event has been added; Reminders stays null until set.
    /// </summary>
    public class CalendarEvent
    {
        public string ExternalID { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public DateTime Start { get; set; }

        public DateTime End { get; set; }

        public IList<CalendarEventReminder> Reminders { get; set; }
    }
}
