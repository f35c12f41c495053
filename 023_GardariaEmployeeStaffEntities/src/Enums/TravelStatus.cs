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
        /// <summary>
        /// Saved is shown with the Booking_Sended key. The two partial cancellations, 4 and 5, come
        /// after the three statuses listed in the comment above.
        /// </summary>
        [TraslationKey("Booking_Draft")]
        [ApiValue("1")]
        Draft = 1,
        [TraslationKey("Booking_Sended")]
        [ApiValue("2")]
        Saved = 2,
        [TraslationKey("Booking_Canceled")]
        [ApiValue("3")]
        Canceled = 3,
        [TraslationKey("Booking_Canceled_Departure")]
        [ApiValue("4")]
        PartialCanceledDeparture = 4,
        [TraslationKey("Booking_Canceled_Arrival")]
        [ApiValue("5")]
        PartialCanceledArrival = 5
    }
}
