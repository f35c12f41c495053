/*
 * Two small enums: a delivery type and the outcome of a dialog.
 */
namespace Gardaria.Employee.Staff.MVVM.Models.Enums
{
    public enum DeliveryType
    {
        /// <summary>
        /// None is value 0, so it is the default of an unset DeliveryType.
        /// </summary>
        None,
        PickUpOnBase,
        SentHome
    }

    public enum DialogResult
    {
        Done,
        Cancelled
    }
}
