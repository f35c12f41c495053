/*
 * Opens the staff app's confirmation popups for holiday requests, adding a holiday or a booking to
 * the calendar, feedback and signatures. Every method follows the same path: build a dialog
 * control, make its params object the binding context, set the title, alignment and button texts,
 * wrap the caller's callbacks in MvvmCross commands, then push the dialog onto the shared
 * PopupNavigation.Instance stack. Buttons whose callback is a plain Action close the popup after
 * running it, while a Func<Task<bool>> right callback closes it only when it returns true.
 * Failures while building or pushing are logged through the injected logger and rethrown.
 */
#region Using

using System;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Services;
using Gardaria.Employee.Forms.Controls.Modals.Dialogs.QuestionDialogs;
using Gardaria.Employee.Forms.Services;
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.Staff.Forms.Controls.Modals.Dialogs.QuestionDialogs;
using Gardaria.Employee.Staff.Services.IServices;
using Gardaria.Employee.Staff.Services.Models;
using Xamarin.Forms;

#endregion

namespace Gardaria.Employee.Staff.Forms.Services
{
    /// <summary>
    /// Opens staff-specific two-button popups over the shared alert dialog behaviour. Each method
    /// builds one dialog, binds it to its params object and pushes it onto the popup stack.
    /// </summary>
    public class StaffDialogService : AlertDialogService, IStaffDialogService
    {

        #region Attributes

        /// <summary>
        /// Same logger instance that is handed to the base class, kept here so the catch blocks can
        /// record exceptions with SaveException.
        /// </summary>
        private readonly ILoggerService _logger;

        #endregion

        #region Constructors

        /// <summary>
        /// The logger goes both to AlertDialogService and to the local field, so base and derived
        /// dialogs log through one service.
        /// </summary>
        public StaffDialogService(ILoggerService logger) : base(logger)
        {
            _logger = logger;
        }

        #endregion

        #region IStaffDialogService Implementation

        /// <summary>
        /// The returned task completes once the popup is pushed, not when the user taps a button.
        /// Results arrive only through the button callbacks.
        /// </summary>
        public async Task ShowHolidayRequestDialogConfirmation(IHolidaysRequestDialogParams dialogParams, string title, string leftButtonText, Action leftButtonAction, string rightButtonText, Func<Task<bool>> rightButtonAction, TextAlignment textAlignment = TextAlignment.Center)
        {
            try
            {
                // The commands pop PopupNavigation.Instance, which is the same stack the dialog is
                // pushed onto, so each tap closes the topmost popup.
                var popupNavigation = PopupNavigation.Instance;
                // The left action is optional, since ?. skips a null one, and the popup closes
                // after it in every case. The right callback is awaited and is invoked without a
                // null check: a true result closes the popup, and false leaves the dialog showing
                // with its params still bound.
                var hollidaysRequestDialog = new HolidaysRequestDialog
                {
                    BindingContext = dialogParams,
                    Title = title,
                    HorizontalTextAlignment = textAlignment,
                    ButtonLeftText = leftButtonText,
                    ButtonRightText = rightButtonText,
                    ButtonLeftCommand = new MvvmCross.Commands.MvxCommand(async () => { leftButtonAction?.Invoke(); await PopupNavigation.Instance.PopAsync(); }),
                    ButtonRightCommand = new MvvmCross.Commands.MvxCommand(async () => { if (await rightButtonAction.Invoke()) { await PopupNavigation.Instance.PopAsync(); } })
                };
                await popupNavigation.PushAsync(hollidaysRequestDialog);
            }
            catch (Exception ex)
            {
                // Any failure while building or pushing the dialog is logged, then rethrown so the
                // caller still sees it. Failures inside the button commands happen later and are
                // not caught here.
                await _logger.SaveException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Both callbacks are synchronous Actions, so either button runs its action and then closes
        /// the popup, and no result can keep it open. Only the left action may be null; the right
        /// one is invoked directly.
        /// </summary>
        public async Task ShowAddHolidayToCalendarDialogConfirmation(IAddHolidaysToCalendarDialogParams dialogParams, string title, string leftButtonText, Action leftButtonAction, string rightButtonText, Action rightButtonAction, TextAlignment textAlignment = TextAlignment.Center)
        {
            try
            {
                var popupNavigation = PopupNavigation.Instance;
                var addHolidaysToCalendarDialog = new AddHolidaysToCalendarDialog
                {
                    BindingContext = dialogParams,
                    Title = title,
                    HorizontalTextAlignment = textAlignment,
                    ButtonLeftText = leftButtonText,
                    ButtonRightText = rightButtonText,
                    ButtonLeftCommand = new MvvmCross.Commands.MvxCommand(async () => { leftButtonAction?.Invoke(); await PopupNavigation.Instance.PopAsync(); }),
                    ButtonRightCommand = new MvvmCross.Commands.MvxCommand(async () => { rightButtonAction.Invoke(); await PopupNavigation.Instance.PopAsync(); })
                };
                // As in every method here, the task finishes once the popup is shown, before
                // either button is tapped.
                await popupNavigation.PushAsync(addHolidaysToCalendarDialog);
            }
            catch (Exception ex)
            {
                // The exception is logged before it is rethrown, so it is recorded even if the
                // caller swallows it.
                await _logger.SaveException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Same shape as the holiday-to-calendar dialog: two synchronous actions, both buttons
        /// close the popup, and only the left action may be null. Only the dialog type and its
        /// params interface differ.
        /// </summary>
        public async Task ShowAddBookingToCalendarDialogConfirmation(IAddBookingToCalendarDialogParams dialogParams, string title, string leftButtonText, Action leftButtonAction, string rightButtonText, Action rightButtonAction, TextAlignment textAlignment = TextAlignment.Center)
        {
            try
            {
                var popupNavigation = PopupNavigation.Instance;
                var addBookingToCalendarDialog = new AddBookingToCalendarDialog
                {
                    BindingContext = dialogParams,
                    Title = title,
                    HorizontalTextAlignment = textAlignment,
                    ButtonLeftText = leftButtonText,
                    ButtonRightText = rightButtonText,
                    ButtonLeftCommand = new MvvmCross.Commands.MvxCommand(async () => { leftButtonAction?.Invoke(); await PopupNavigation.Instance.PopAsync(); }),
                    ButtonRightCommand = new MvvmCross.Commands.MvxCommand(async () => { rightButtonAction.Invoke(); await PopupNavigation.Instance.PopAsync(); })
                };
                await popupNavigation.PushAsync(addBookingToCalendarDialog);
            }
            catch (Exception ex)
            {
                await _logger.SaveException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Both callbacks are async and return bool. The left result is ignored: once the left
        /// callback finishes, or at once if it is null, the popup closes. The right result decides
        /// whether the popup closes, as in the holiday request dialog.
        /// </summary>
        public async Task ShowFeedbackDialogConfirmation(IFeedbackDialogParams dialogParams, string title, string leftButtonText, Func<Task<bool>> leftButtonAction, string rightButtonText, Func<Task<bool>> rightButtonAction, TextAlignment textAlignment = TextAlignment.Center)
        {
            try
            {
                var popupNavigation = PopupNavigation.Instance;
                // The right command's CanExecute reads IsBusy from the same object used as the
                // binding context, so while IsBusy is true that command reports it cannot execute.
                var feedbackDialog = new FeedBackDialog
                {
                    BindingContext = dialogParams,
                    Title = title,
                    HorizontalTextAlignment = textAlignment,
                    ButtonLeftText = leftButtonText,
                    ButtonRightText = rightButtonText,
                    ButtonLeftCommand = new MvvmCross.Commands.MvxCommand(async () => { if (leftButtonAction != null) { await leftButtonAction.Invoke(); } await PopupNavigation.Instance.PopAsync(); }),
                    ButtonRightCommand = new MvvmCross.Commands.MvxCommand(async () => { if (await rightButtonAction.Invoke()) { await PopupNavigation.Instance.PopAsync(); } }, () => !dialogParams.IsBusy),
                };
                await popupNavigation.PushAsync(feedbackDialog);
            }
            catch (Exception ex)
            {
                await _logger.SaveException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Wired like the feedback dialog: the left button closes the popup after its optional
        /// callback, and the right button closes it only on a true result and cannot execute while
        /// dialogParams.IsBusy is true.
        /// </summary>
        public async Task ShowSignatureDialog(ISignatureDialogParams dialogParams, string title, string leftButtonText, Func<Task<bool>> leftButtonAction, string rightButtonText, Func<Task<bool>> rightButtonAction, TextAlignment textAlignment = TextAlignment.Center)
        {
            try
            {
                var popupNavigation = PopupNavigation.Instance;
                var signatureDialog = new SignatureDialog
                {
                    BindingContext = dialogParams,
                    Title = title,
                    HorizontalTextAlignment = textAlignment,
                    ButtonLeftText = leftButtonText,
                    ButtonRightText = rightButtonText,
                    ButtonLeftCommand = new MvvmCross.Commands.MvxCommand(async () => { if (leftButtonAction != null) { await leftButtonAction.Invoke(); } await PopupNavigation.Instance.PopAsync(); }),
                    ButtonRightCommand = new MvvmCross.Commands.MvxCommand(async () => { if (await rightButtonAction.Invoke()) { await PopupNavigation.Instance.PopAsync(); } }, () => !dialogParams.IsBusy),
                };
                await popupNavigation.PushAsync(signatureDialog);
            }
            catch (Exception ex)
            {
                // Same log-then-rethrow handling as the other dialogs. Errors raised later inside
                // the button commands do not reach this block.
                await _logger.SaveException(ex);
                throw ex;
            }
        }

        #endregion
    }
}
