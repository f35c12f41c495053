/*
 * Holds the user, crew and source flags shared by calendar event queries; FromApiIfNotStored
 * starts true, while the other members keep their defaults.
 */
namespace Gardaria.Employee.Notify.DL.Filters
{
    public class BaseCalendarEventFilter
    {
        public string UserId { get; set; }

        public int CrewId { get; set; }

        public bool FromApi { get; set; }

        public bool FromApiIfNotStored { get; set; }

        public BaseCalendarEventFilter()
        {
            FromApiIfNotStored = true;
        }
    }
}
