/*
 * Values are implicit from EI as 0, so declaration order sets each number.
 */
namespace Gardaria.Employee.Staff.Entities.Enums
{
    public enum FlightCarrier
    {
        EI,
        CJ,
        BA,
        IB,
        I2,
        YW,
        VK,
        LV,
        DY,
        EZ,
        VY
    }
}
