/*
 * Holiday statuses have explicit numbers 0 to 8, and each ApiValue string matches its number, so
 * Denied is 3 and carries "3"; most members also pair with a translation key.
 */
using Gardaria.Employee.Staff.Entities.Attributes;

namespace Gardaria.Employee.Staff.Entities.Enums
{
    public enum HolidaysStatus
    {
        [TraslationKey("Holidays_Draft")]
        [ApiValue("0")]
        Draft = 0,
        [TraslationKey("Holidays_Sent")]
        [ApiValue("1")]
        Pending = 1,
        [TraslationKey("Holidays_Approved")]
        [ApiValue("2")]
        Approved = 2,
        [TraslationKey("Holidays_Denied")]
        [ApiValue("3")]
        Denied = 3,
        [TraslationKey("Holidays_Pending_Cancellation")]
        [ApiValue("4")]
        PendingCancellation = 4,
        [TraslationKey("Holidays_Cancelled")]
        [ApiValue("5")]
        Cancelled = 5,
        [TraslationKey("Holidays_Cancellation_Rejected")]
        [ApiValue("6")]
        CancellationRejected = 6,
        /// <summary>
        /// AutoApproved and Closed carry only an ApiValue, with no TraslationKey attribute.
        /// </summary>
        [ApiValue("7")]
        AutoApproved = 7,
        [ApiValue("8")]
        Closed = 8
    }
}
