/*
 * Both is another name for All, so both equal 3.
 */
namespace Gardaria.Employee.Staff.Entities.Enums
{
    public enum TravelMoveType
    {
        Inbound = 1,
        Outbound = 2,
        All = 3,
        Both = All
    }
}
