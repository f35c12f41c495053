/*
 * Silent push kinds. None is the zero default, and REA is the only other member.
 */
namespace Gardaria.Employee.MVVM.Models.SilentPush.Enum
{
    public enum SilentPushType
    {
        None,
        REA
    }
}
