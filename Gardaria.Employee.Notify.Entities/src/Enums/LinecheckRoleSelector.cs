/*
 * Role choices for a line check, numbered 1 to 3.
 */
namespace Gardaria.Employee.Notify.Entities.Enums
{
    public enum LinecheckRoleSelector
    {
        cp = 1,
        fo = 2,
        cpfo = 3
    }
}
