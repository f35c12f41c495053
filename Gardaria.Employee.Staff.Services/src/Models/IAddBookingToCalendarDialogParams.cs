using Gardaria.Employee.Services.IModels;

namespace Gardaria.Employee.Staff.Services.Models
{
    /// <summary>
    /// Binding context of the add-booking-to-calendar popup: the reminder pickers of the base
    /// contract; the popup binds the flight-leg events by name from the object itself.
    /// </summary>
    public interface IAddBookingToCalendarDialogParams : IAddToCalendarQuestionDialogParams
    {
    }
}
