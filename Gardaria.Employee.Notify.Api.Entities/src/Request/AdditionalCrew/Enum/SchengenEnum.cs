/*
 * Schengen-area scope filter, with OnlySchengen fixed at 0 and the rest following.
 */
namespace Gardaria.Employee.Notify.Api.Entities.Request.AdditionalCrew.Enum
{
    public enum SchengenEnum
    {
        OnlySchengen =0,
        OnlyNoSchengen,
        Both
    }
}
