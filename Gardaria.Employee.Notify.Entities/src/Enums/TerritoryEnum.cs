/*
 * Territory choices: only national, only international, or both.
 */
namespace Gardaria.Employee.Notify.Entities.Enums
{
    public enum TerritoryEnum
    {
        OnlyNational,
        OnlyInternational,
        Both
    }
}
