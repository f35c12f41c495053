/*
 * Location restriction choices, numbered 0 to 3 from Airports to BothClosed.
 */
namespace Gardaria.Employee.Notify.Entities.Enums
{
    public enum LocationRestrictedEnum
    {
        Airports,
        Countries,
        BothOpen,
        BothClosed
    }
}
