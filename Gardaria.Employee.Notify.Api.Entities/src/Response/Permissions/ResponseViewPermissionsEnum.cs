/*
 * View permission codes, where Deferreds is 1, so 0 names no member.
 */
namespace Gardaria.Employee.Notify.Api.Entities.Response.Permissions
{
    public enum ResponseViewPermissionsEnum
    {
        Deferreds = 1
    }
}
