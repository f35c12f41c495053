/*
 * Describes a calendar as plain settable properties: display name, color, external identifier,
 * owning account name and two edit permission flags.
 */
namespace Gardaria.Employee.Entities.DataModel
{
    public class Calendar
    {
        public string Name { get; set; }

        public string Color { get; set; }

        public string ExternalID { get; set; }

        public bool CanEditCalendar { get; set; }

        public bool CanEditEvents { get; set; }

        public string AccountName { get; set; }
    }
}
