/*
 * Prioritary and Standby are extra names sharing 1 and 2 with PS and STB.
 */
namespace Gardaria.Employee.Staff.Entities.Enums
{
    public enum TravelType
    {
        PS = 1,
        STB = 2,
        COR = 3,
        SRV = 4,
        COURTESY = 5,
        SERVICES = 6,
        POSITION = 7,
        REGULAR = 8,
        ZED = 9,
        Prioritary = PS,
        Standby = STB
    }
}
