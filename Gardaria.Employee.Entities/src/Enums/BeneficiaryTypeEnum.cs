/*
 * Beneficiary kinds numbered from 1, so 0 matches no member.
 */
namespace Gardaria.Employee.Entities.Enums
{
    public enum BeneficiaryTypeEnum
    {
        ADT = 1,
        CHILD = 2,
        INF = 3,

    }
}
