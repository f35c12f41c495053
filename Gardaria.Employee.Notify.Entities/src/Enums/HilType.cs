/*
 * Two values, Hil1 at 0 and Hil2 at 1.
 */
namespace Gardaria.Employee.Notify.Entities.Enums
{
    public enum HilType
    {
        Hil1,
        Hil2
    }
}
