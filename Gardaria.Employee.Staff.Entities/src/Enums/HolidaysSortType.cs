/*
 * Sort options for holidays are numbered implicitly from zero, and each pairs a translation key
 * with an ApiValue string that can differ from the member name, such as DateVacationCreate
 * carrying "created".
 */
using Gardaria.Employee.Staff.Entities.Attributes;

namespace Gardaria.Employee.Staff.Entities.Enums
{
    public enum HolidaysSortType
    {
        [TraslationKey("Booking_OrderBy_Number")]
        [ApiValue("number")]
        Number,
        [TraslationKey("Booking_OrderBy_Status")]
        [ApiValue("status")]
        Status,
        [TraslationKey("Booking_OrderBy_CreationDate")]
        [ApiValue("created")]
        DateVacationCreate,
        [TraslationKey("Holidays_OrderBy_Employeename")]
        [ApiValue("employeename")]
        Name,
        [TraslationKey("Holidays_OrderBy_Bussinesdays")]
        [ApiValue("bussinesdays")]
        Bussinesdays
    }
}
