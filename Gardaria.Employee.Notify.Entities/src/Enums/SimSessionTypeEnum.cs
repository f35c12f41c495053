/*
 * Simulator session kinds, numbered 1 to 4.
 */
namespace Gardaria.Employee.Notify.Entities.Enums
{
    public enum SimSessionTypeEnum
    {
        OPC = 1,
        LPC,
        RT,
        RTADD
    }
}
