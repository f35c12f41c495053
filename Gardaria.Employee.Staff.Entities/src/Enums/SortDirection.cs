/*
 * Sort directions are numbered implicitly, Asc as 0 and Descending as 1, matching their ApiValue
 * strings "0" and "1"; keys come from AppResources by nameof.
 */
using Gardaria.Employee.Staff.Entities.Attributes;
using ProjectStringResources = Gardaria.Employee.Staff.Resources.AppResources;

namespace Gardaria.Employee.Staff.Entities.Enums
{
    public enum SortDirection
    {
        [TraslationKey(nameof(ProjectStringResources.Booking_OrderBy_Direction_Asc))]
        [ApiValue("0")]
        Asc,
        [TraslationKey(nameof(ProjectStringResources.Booking_OrderBy_Direction_Desc))]
        [ApiValue("1")]
        Descending
    }
}
