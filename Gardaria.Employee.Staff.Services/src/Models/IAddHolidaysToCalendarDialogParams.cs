using Gardaria.Employee.Services.IModels;

namespace Gardaria.Employee.Staff.Services.Models
{
    /// <summary>
    /// Binding context of the add-holidays-to-calendar popup: the reminder pickers of the base
    /// contract; the popup binds the holiday range by name from the object itself.
    /// </summary>
    public interface IAddHolidaysToCalendarDialogParams : IAddToCalendarQuestionDialogParams
    {
    }
}
