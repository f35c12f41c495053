/*
 * Territory scope: national only, international only, or both, numbered 0 to 2.
 */
namespace Gardaria.Employee.Notify.Api.Entities.Request.AdditionalCrew.Enum
{
    public enum TerritoryEnum
    {
        OnlyNational,
        OnlyInternational,
        Both
    }
}
