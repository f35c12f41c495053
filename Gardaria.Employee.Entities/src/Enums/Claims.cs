/*
 * Names of user claims, numbered 0 to 18 in declared order, so inserting a member renumbers the
 * ones after it.
 */
namespace Gardaria.Employee.Entities.Enums
{
    public enum Claims
    {
        UserId,
        Email,
        EmployeeNumber,
        Mobile,
        TelephoneNumber,
        Department,
        Company,
        Name,
        CrewId,
        Range,
        RangeCode,
        RangeDescription,
        CountryContract,
        EmployeeType,
        Antique,
        Gender,
        DNI,
        Base,
        Profile
    }
}
