/*
 * Video scaling modes; AspectFit is 0, so it is the default value, not AspectFill.
 */
namespace Gardaria.Employee.Forms.Enums
{
    public enum VideoAspect
    {
        AspectFill = 1,
        AspectFit = 0,
        Fill = 2
    }
}
