/*
 * Campaign keys for expense, travel standby, holiday and uniformity actions, implicitly numbered
 * from 0 (ExpensesNoteCreation) to 9 (UniformityEditOrder).
 */
namespace Gardaria.Employee.Api.Entities.Enum

{ 
    public enum UsabillaKeysCampaings
    {
        ExpensesNoteCreation,
        ExpensesApproveOrDenyNote,
        TravelsBookingAStandby,
        TravelsStandbyMove,
        TravelsStandbyCancellation,
        HolidaysRequestDays,
        HolidaysApproveOrDenyRequest,
        UniformityOrderRequest,
        UniformityConfirmationOrCancellationOrder,
        UniformityEditOrder
    }
}
