/*
 * Two icon choices for a people bar: staff or crew.
 */
namespace Gardaria.Employee.Forms.Enums
{
    public enum GardariaPeopleBarIcon
    {
        Staff, Crew
    }
}
