/*
 * Fixed names for the crew and staff topics.
 */
namespace Gardaria.Employee.Entities.Enums
{
    public static class Topics
    {
        public static readonly string Crew = "Crew";
        public static readonly string Staff = "Staff";
    }
}
