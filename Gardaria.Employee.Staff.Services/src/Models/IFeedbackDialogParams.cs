using Gardaria.Employee.Services.IModels;

namespace Gardaria.Employee.Staff.Services.Models
{
    /// <summary>
    /// Rating and comments given in the feedback popup when a uniform pickup is confirmed; IsBusy
    /// disables its send button.
    /// </summary>
    public interface IFeedbackDialogParams : IBaseDialogParams
    {
    }
}
