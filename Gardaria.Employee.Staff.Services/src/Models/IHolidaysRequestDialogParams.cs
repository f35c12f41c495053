using Gardaria.Employee.Services.IModels;

namespace Gardaria.Employee.Staff.Services.Models
{
    /// <summary>
    /// Binding context of the holiday request popup; the popup binds the dates, working days,
    /// comments and deputy backup by name from the object itself.
    /// </summary>
    public interface IHolidaysRequestDialogParams : IBaseDialogParams
    {
    }
}
