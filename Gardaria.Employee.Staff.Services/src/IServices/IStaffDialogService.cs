using System;
using System.Threading.Tasks;
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.Staff.Services.Models;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Services.IServices
{
    /// <summary>
    /// The app dialogs plus the staff popups (holiday request, add to calendar, feedback and
    /// signature). Each popup is bound to its params object; results come back only through the
    /// button callbacks.
    /// </summary>
    public interface IStaffDialogService : IAlertDialogService
    {
        /// <summary>
        /// The popup closes on the right button only when rightButtonAction returns true.
        /// </summary>
        Task ShowHolidayRequestDialogConfirmation(IHolidaysRequestDialogParams dialogParams, string title, string leftButtonText, Action leftButtonAction, string rightButtonText, Func<Task<bool>> rightButtonAction, TextAlignment textAlignment = TextAlignment.Center);
        Task ShowAddHolidayToCalendarDialogConfirmation(IAddHolidaysToCalendarDialogParams dialogParams, string title, string leftButtonText, Action leftButtonAction, string rightButtonText, Action rightButtonAction, TextAlignment textAlignment = TextAlignment.Center);
        Task ShowAddBookingToCalendarDialogConfirmation(IAddBookingToCalendarDialogParams dialogParams, string title, string leftButtonText, Action leftButtonAction, string rightButtonText, Action rightButtonAction, TextAlignment textAlignment = TextAlignment.Center);
        /// <summary>
        /// The right button is disabled while dialogParams.IsBusy is set.
        /// </summary>
        Task ShowFeedbackDialogConfirmation(IFeedbackDialogParams dialogParams, string title, string leftButtonText, Func<Task<bool>> leftButtonAction, string rightButtonText, Func<Task<bool>> rightButtonAction, TextAlignment textAlignment = TextAlignment.Center);
        Task ShowSignatureDialog(ISignatureDialogParams dialogParams, string title, string leftButtonText, Func<Task<bool>> leftButtonAction, string rightButtonText, Func<Task<bool>> rightButtonAction, TextAlignment textAlignment = TextAlignment.Center);
    }
}
