/*
 * Lists the four ways departure and arrival locations can be restricted.
 */
namespace WelsaLin.Domain.AdditionalCrew.Enums
{
    public enum LocationRestrictedEnum
    {
        RestrictAirports,
        RestrictCountries,
        RestrictBoth,
        AllowBoth
    }
}
