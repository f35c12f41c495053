/*
 * Four choices for restricting airports, countries, both, or neither.
 */
namespace Gardaria.Employee.Notify.Api.Entities.Request.AdditionalCrew.Enum
{
    public enum LocationRestrictedEnum
    {
        RestrictAirports,
        RestrictCountries,
        RestrictBoth,
        AllowBoth
    }
}
