/*
 * Date-range choices for a filter popup, each tagged with the translation key for its label;
 * values start at 0, so the default value is Today.
 */
using Gardaria.Employee.Staff.Entities.Attributes;

namespace Gardaria.Employee.Staff.Entities.Enums
{
    public enum DatesFilter : int
    {
        [TraslationKey("Booking_FilterPopup_Date_Today")]
        Today = 0,
        [TraslationKey("Booking_FilterPopup_Date_Yesterday")]
        Yesterday = 1,
        [TraslationKey("Booking_FilterPopup_Date_LastWeek")]
        LastWeek = 2,
        [TraslationKey("Booking_FilterPopup_Date_Last30Days")]
        LastThirtyDays = 3,
        [TraslationKey("Booking_FilterPopup_Date_ThisMonth")]
        ThisMonth = 4,
        [TraslationKey("Booking_FilterPopup_Date_LastMonth")]
        LastMonth = 5,
        [TraslationKey("Booking_FilterPopup_Date_ThisYear")]
        ThisYear = 6
    }
}
