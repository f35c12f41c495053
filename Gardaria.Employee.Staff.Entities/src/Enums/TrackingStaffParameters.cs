/*
 * Tracking parameter names carry implicit numbers from zero, TotalAmount as 0 through
 * ConfirmationPickUp as 36; inserting or reordering members renumbers everything after, which
 * matters wherever the numbers rather than the names are stored.
 */
namespace Gardaria.Employee.Staff.Entities.Enums
{
    public enum TrackingStaffParameters
    {
        TotalAmount,
        OriginAirport,
        DestinationAirport,
        DepartureDate,
        ReturnDate,
        TravelType,
        OutboundPaymentInKind,
        Passengers,
        StartDate,
        EndDate,
        CreationDate,
        BusinessDays,
        StatusRequest,
        CancellationDate,
        ApprovedDate, 
        ApprovedDelay, 
        DenyDelay,
        DenyDate, 
        InboundPaymentInKind, 
        Number,
        CecoCentroCoste,
        CecoDisplayName,
        BaseName,
        EmployeeCIF,
        ReviewDate,
        Id,
        LastUpdateUtc,
        OrderNumber,
        BasePickupAddress,
        Gender,
        Rank,
        UserId,
        ProductsCount,
        OrderPoints,
        Stars,
        Comments, 
        ConfirmationPickUp
    }
}
