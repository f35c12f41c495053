/*
 * Travel booking statuses have explicit numbers 1 to 18, and each ApiValue string matches its
 * number, such as Failure = 14 with "14". Only the first five carry translation keys.
 * TotalCanceled and PENDING are extra names for 3 and 6 and declare no attributes of their own.
 */
using Gardaria.Employee.Staff.Entities.Attributes;

namespace Gardaria.Employee.Staff.Entities.Enums
{
    /*
     * Draft = 1
     * Saved = 2
     * Canceled = 3
     */
    public enum TravelStatus
    {
        [TraslationKey("Booking_Draft")]
        [ApiValue("1")]
        Draft = 1,
        [TraslationKey("Booking_Sended")]
        [ApiValue("2")]
        Saved = 2,
        [TraslationKey("Booking_Canceled")]
        [ApiValue("3")]
        Cancelled = 3,
        [TraslationKey("Booking_Canceled_Departure")]
        [ApiValue("4")]
        PartiallyCancelledDeparture = 4,
        [TraslationKey("Booking_Canceled_Arrival")]
        [ApiValue("5")]
        PartiallyCancelledArrival = 5,
        /// <summary>
        /// A cancellation of the whole booking.
        /// </summary>
        TotalCanceled = Cancelled,
        /// <summary>
        /// The statuses from here on are distinct values after the five above.
        /// </summary>
        [ApiValue("6")]
        Pending = 6,
        /// <summary>
        /// Since PENDING equals Pending, the value 6 has two names and ToString may return either,
        /// as may 3 for Cancelled and TotalCanceled, so compare values rather than name strings.
        /// </summary>
        PENDING = Pending,
        [ApiValue("7")]
        BOOKING = 7,
        [ApiValue("8")]
        PENDING_INBOUND = 8,
        [ApiValue("9")]
        Assigned = 9,
        [ApiValue("10")]
        Started = 10,
        [ApiValue("11")]
        Completed = 11,
        [ApiValue("12")]
        Confirmed = 12,
        [ApiValue("13")]
        Deleted = 13,
        [ApiValue("14")]
        Failure = 14,
        [ApiValue("15")]
        FlightCancelled = 15,
        [ApiValue("16")]
        ReturnFlightCancelled = 16,
        [ApiValue("17")]
        RefundedOutbound = 17,
        [ApiValue("18")]
        RefundedInbound = 18
    }
}
