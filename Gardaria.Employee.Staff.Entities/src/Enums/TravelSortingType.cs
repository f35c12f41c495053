/*
 * Travel sort options are numbered implicitly from zero, Status as 0 to Number as 7, each pairing
 * a translation key with an ApiValue string.
 */
using Gardaria.Employee.Staff.Entities.Attributes;

namespace Gardaria.Employee.Staff.Entities.Enums
{
    public enum TravelSortingType
    {
        [TraslationKey("Booking_OrderBy_Status")]
        [ApiValue("status")]
        Status,
        [TraslationKey("Booking_OrderBy_Origin")]
        [ApiValue("origin")]
        Origin,
        /// <summary>
        /// The ApiValue here is "destinationdes", not the member name; DepartureDateDesc likewise
        /// carries "departuredate".
        /// </summary>
        [TraslationKey("Booking_OrderBy_Destination")]
        [ApiValue("destinationdes")]
        Destination,
        [TraslationKey("Booking_OrderBy_CreationDate")]
        [ApiValue("creationdate")]
        CreationDate,
        [TraslationKey("Booking_OrderBy_DepartureDate")]
        [ApiValue("departuredate")]
        DepartureDateDesc,
        [TraslationKey("Booking_OrderBy_Pnr")]
        [ApiValue("pnr")]
        Pnr,
        [TraslationKey("Booking_OrderBy_Type")]
        [ApiValue("type")]
        Type,
        [TraslationKey("Booking_OrderBy_Number")]
        [ApiValue("number")]
        Number
    }
}
