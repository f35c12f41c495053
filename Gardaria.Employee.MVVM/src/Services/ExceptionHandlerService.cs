/*
 * Logs API exceptions and, when one indicates rejected credentials, asks the user to log out.
 * Credentials count as rejected when the status is 401, or when the message contains both
 * invalid_grant and the text 401. Cancel closes the dialog with no action. Accepting sends a
 * ForceLogout message from this object through the messaging center, leaving the logout itself to
 * its subscribers.
 */
using MvvmCross;
using MvvmCross.Base;
using Gardaria.Employee.Entities.Exceptions;
using Gardaria.Employee.MVVM.Utils;
using Gardaria.Employee.Resources;
using Gardaria.Employee.Services.IServices;
using System.Net;
using System;

namespace Gardaria.Employee.MVVM.Services
{
    public class ExceptionHandlerService : MvxMainThreadDispatchingObject, IExceptionHandlerService
    {
        protected readonly ILoggerService _loggerService;
        protected IAlertDialogService _alertDialogService;
        protected readonly ITranslationService _translationService;
        protected readonly IMessagingCenterService _messaging;

        public ExceptionHandlerService()
        {
            _loggerService = Mvx.IoCProvider.Resolve<ILoggerService>();
            _alertDialogService = Mvx.IoCProvider.Resolve<IAlertDialogService>();
            _translationService = Mvx.IoCProvider.Resolve<ITranslationService>();
            _messaging = Mvx.IoCProvider.Resolve<IMessagingCenterService>();
        }

        public void ApiExceptionHandler(HttpClientApiException exception)
        {
            // Logging is started without awaiting, so the dialog is shown whether or not saving
            // finishes.
            _loggerService.SaveException(exception);

            if (exception.StatusCode == HttpStatusCode.Unauthorized ||
                (exception.Message.Contains("invalid_grant") && exception.Message.Contains(((int)HttpStatusCode.Unauthorized).ToString())))
                _alertDialogService.ShowConfirmation(AppResources.Dialog_Error_PasswordChanged_Title,
                    AppResources.Dialog_Error_PasswordChanged_Description, AppResources.Cancel,
                    () => { }, AppResources.Logout_PendingReports_Accept, () => { _messaging.Send(this, "ForceLogout"); }, true);
        }
    }
}
