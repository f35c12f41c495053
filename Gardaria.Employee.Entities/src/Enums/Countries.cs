/*
 * Country codes ES, FRA and IT, valued 0, 1 and 2.
 */
namespace Gardaria.Employee.Entities.Enums
{
    public enum Countries
    {
        ES,
        FRA,
        IT
    }
}
