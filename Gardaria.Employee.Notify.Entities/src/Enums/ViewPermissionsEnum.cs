/*
 * View permission codes; Deferreds is 1, so 0 names no member.
 */
namespace Gardaria.Employee.Notify.Entities.Enums
{
    public enum ViewPermissionsEnum
    {
        Deferreds = 1
    }
}
