/*
 * Enums for passenger list cell kinds and for passenger age groups, each group paired with a
 * selected variant.
 */
namespace Gardaria.Employee.Staff.MVVM.Models.Enums
{
    public enum PassengerCellType
    {
        BeneficiaryPassengerEmpty,
        BeneficiaryPassengerExtended,
        BeneficiaryPassengerAddNewPax
    }

    /// <summary>
    /// Each selected variant sits right after its base value, so Adult is 0, AdultSelected 1,
    /// Infant 2, and so on up to TeenSelected at 7.
    /// </summary>
    public enum PassengerTypeAndSelection
    {
        Adult,
        AdultSelected,
        Infant,
        InfantSelected,
        Child,
        ChildSelected,
        Teen,
        TeenSelected
    }
}
