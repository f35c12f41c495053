/*
 * Order sort options are numbered implicitly from zero, and their translation keys come from
 * nameof over AppResources members, so renaming a resource member fails at compile time.
 */
using Gardaria.Employee.Staff.Entities.Attributes;
using ProjectStringResources = Gardaria.Employee.Staff.Resources.AppResources;

namespace Gardaria.Employee.Staff.Entities.Enums
{
    public enum OrderSortType
    {
        [TraslationKey(nameof(ProjectStringResources.Uniformity_Orders_OrderBy_Number))]
        [ApiValue("OrderNumber")]
        RefNumber,
        [TraslationKey(nameof(ProjectStringResources.Uniformity_Orders_OrderBy_Points))]
        [ApiValue("TotalPoints")]
        Points,
        /// <summary>
        /// nameof(CreatedAt) gives the string "CreatedAt", so this ApiValue follows the member
        /// name; Status below likewise gives "Status".
        /// </summary>
        [TraslationKey(nameof(ProjectStringResources.Uniformity_Orders_OrderBy_Created_Date))]
        [ApiValue(nameof(CreatedAt))]
        CreatedAt,
        [TraslationKey(nameof(ProjectStringResources.Uniformity_Orders_OrderBy_status))]
        [ApiValue(nameof(Status))]
        Status,
    }
}
