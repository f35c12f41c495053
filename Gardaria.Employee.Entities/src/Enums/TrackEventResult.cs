/*
 * Outcome codes Ok, NotAllowed and Error, numbered 0, 1 and 2.
 */
namespace Gardaria.Employee.Entities.Enums
{
    public enum TrackEventResult
    {
        Ok = 0,
        NotAllowed = 1,
        Error = 2,
    }
}
