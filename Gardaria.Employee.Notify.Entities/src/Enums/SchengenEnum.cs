/*
 * Schengen choices: only Schengen, only non-Schengen, or both.
 */
namespace Gardaria.Employee.Notify.Entities.Enums
{
    public enum SchengenEnum
    {
        OnlySchengen,
        OnlyNoSchengen,
        Both
    }
}
