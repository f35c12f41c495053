/*
 * Shared base for staff-travels view models. The constructor marks the app as StaffTravels and
 * resolves the dialog and analytics services from the IoC container. The class gives back, close
 * and go-home commands, a one-time close guard, and a helper that closes a stack of view models
 * and passes a result to one of them. It also has reflection helpers for reading and writing
 * properties by name, and a connectivity check that alerts when offline. ProcessException turns
 * known server error texts into localized alerts and hands every other exception to the base view
 * model.
 */
namespace Gardaria.Employee.Staff.MVVM.ViewModels.Base
{
    using Api;
    using MvvmCross;
    using MvvmCross.Commands;
    using MvvmCross.ViewModels;
    using BL.IManagement;
    using Models;
    using Models.Travels;
    using Services.IServices;
    using Entities.Enums;
    using Gardaria.Employee.MVVM.Extensions;
    using Gardaria.Employee.MVVM.Models.Enums;
    using Gardaria.Employee.MVVM.ViewModels.Base;
    using Gardaria.Employee.Staff.MVVM.IViewModels.Base;
    using Gardaria.Employee.Staff.MVVM.ViewModels.Travels;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Reflection;
    using System.Threading.Tasks;
    using Gardaria.Employee.Staff.Resources;
    using Gardaria.Employee.Services.Extensions;
    using Gardaria.Employee.Entities.Exceptions;

    public class BaseStaffViewModel : BaseViewModel, IBaseStaffViewModel
    {
        #region Variables

        protected IStaffDialogService _staffMessageService;
        protected readonly IManagementStaffAnalytics _managementStaffAnalytics;
        /// <summary>
        /// DoCloseAsync sets this on its first call and nothing in this class resets it, so later
        /// close requests on the same instance do nothing.
        /// </summary>
        protected bool isInProgress;
        #endregion Variables

        #region Commands

        /// <summary>
        /// CmdBack and CmdClose both call DoCloseAsync, and both are disabled while busy. Each read
        /// builds a new command.
        /// </summary>
        public IMvxAsyncCommand CmdBack => new MvxAsyncCommand(
            () => DoCloseAsync(),
            () => !IsBusy
        );

        /// <summary>
        /// Has no can-execute check, so it stays usable while busy.
        /// </summary>
        public IMvxAsyncCommand CmdGoMainTravels => new MvxAsyncCommand(GoMainTravels);

        public IMvxAsyncCommand CmdClose => new MvxAsyncCommand(
            () => DoCloseAsync(),
            () => !IsBusy
        );

        #endregion Commands

        #region BaseViewModel

        public BaseStaffViewModel()
        {
            CurrentApplication = CurrentApplicationEnum.StaffTravels;
            _staffMessageService = Mvx.IoCProvider.Resolve<IStaffDialogService>();
            _managementStaffAnalytics = Mvx.IoCProvider.Resolve<IManagementStaffAnalytics>();
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            // The viewFinishing argument is ignored, and false is always passed to the base.
            base.ViewDestroy(false);
        }

        #endregion BaseViewModel

        /// <summary>
        /// Pops back to MainTravelsViewModel, then records a cancelled standby purchase for the
        /// current user and page on the thread pool.
        /// </summary>
        protected virtual async Task GoMainTravels()
        {
            await _navigationService.PopToViewModel<MainTravelsViewModel>();
            await Task.Run(() => _managementStaffAnalytics.TrackStandbyPurchaseCancelled(UserName, CurrentPage)).ConfigureAwait(false);
        }

        protected async Task CloseViewModelsStack(IEnumerable<BaseStaffViewModel> viewModelsStack)
        {
            // With a null result, every view model in the stack takes the plain Close path.
            await CloseViewModelsStack<object>(viewModelsStack, null);
        }

        /// <summary>
        /// Closes every view model in order. When a result is given, only the first one that
        /// implements IMvxViewModelResult&lt;TResult&gt; is closed with it, and the others are
        /// closed without it. That first match is searched again on each pass.
        /// </summary>
        protected async Task CloseViewModelsStack<TResult>(IEnumerable<IMvxViewModel> viewModelsStack, TResult result) where TResult : class
        {
            foreach (var viewModel in viewModelsStack)
            {
                if (result != null && viewModel == viewModelsStack.FirstOrDefault(x => x is IMvxViewModelResult<TResult>))
                    await _navigationService.Close(
                        viewModel as IMvxViewModelResult<TResult>,
                        result
                    );
                else
                    await _navigationService.Close(viewModel);
            }

            // The shared navigation stack is emptied only when it is a List<IMvxViewModel>. Any
            // other type is left as it is.
            if (OriginDestinationModel.NavigationStack is List<IMvxViewModel> navigationStack)
                navigationStack.Clear();
        }

        /// <summary>
        /// showToast is ignored. When there is no connection, an alert is shown and false is
        /// returned; otherwise the result is true.
        /// </summary>
        protected override bool CanPerformApiOperation(bool showToast = true)
        {
            if (!_connectionService.IsConnected())
            {
                var message = AppResources.No_Connection_Message;
                _messageService.ShowAlert(message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Looks up the property by name on the runtime type of source, which must not be null. An
        /// unknown name makes the getter return null and the setter do nothing.
        /// </summary>
        protected static object GetPropertyValue(object source, string propertyName)
        {
            var propertyInfo = source.GetType().GetRuntimeProperty(propertyName);
            return propertyInfo?.GetValue(source);
        }

        protected static void SetPropertyValue(object source, string propertyName, object value)
        {
            var propertyInfo = source.GetType().GetRuntimeProperty(propertyName);
            propertyInfo?.SetValue(source, value);
        }

        protected override async Task DoCloseAsync()
        {
            // Guards against a double tap closing the view model twice.
            if (!isInProgress)
            {
                isInProgress = true;
                await _navigationService.Close(this);
            }
        }
        /// <summary>
        /// Checks branches in order and the first match wins. The first 500 check searches the
        /// exception Message, and the later ones search ResponseBody. A 412 with an empty body
        /// shows the not-enough-points alert, and a 412 with a body shows that body as is. Alerts
        /// are sent to the main thread because this can be called from a thread-pool load, and this
        /// method does not wait for them to close.
        /// </summary>
        protected override void ProcessException(Exception ex)
        {
            if (ex is HttpClientApiException httpClientApiException)
            {
                if (httpClientApiException.StatusCode == HttpStatusCode.InternalServerError && httpClientApiException.Message.Contains("No se han encontrado vuelos para la fecha y ruta definidas."))
                {
                    InvokeOnMainThread(() =>
                    {
                        _messageService.ShowAlert(AppResources.Travels_Get_Flights_NotFound);
                    });
                }
                else if (httpClientApiException.StatusCode == HttpStatusCode.InternalServerError && httpClientApiException.ResponseBody?.Contains("No puede solicitar la cancelación. Ya ha transcurrido la fecha de disfrute de la solicitud de vacaciones") == true)
                {
                    InvokeOnMainThread(() =>
                    {
                        _messageService.ShowAlert(AppResources.Holidays_Change_Old_Approved_Request);
                    });
                }
                else if (httpClientApiException.StatusCode == HttpStatusCode.InternalServerError && httpClientApiException.ResponseBody?.Contains("El usuario no dispone de los días necesarios de vacaciones para cursar la solicitud") == true)
                {
                    InvokeOnMainThread(() =>
                    {
                        _messageService.ShowAlert(AppResources.Holidays_Dont_Have_More_Days);
                    });
                }
                else if (httpClientApiException.StatusCode == HttpStatusCode.InternalServerError && httpClientApiException.ResponseBody?.Contains("ErrorType: ExpirationDate Description: Expiration date entered is expired (Month)") == true)
                {
                    InvokeOnMainThread(() =>
                    {
                        _messageService.ShowAlert(AppResources.Travels_Expiration_Date_Month);
                    });
                }
                else if (httpClientApiException.StatusCode == HttpStatusCode.InternalServerError && (httpClientApiException.ResponseBody?.Contains("ErrorType: ExpirationDate Description: Expiration date entered is expired (Year)") == true
                    || httpClientApiException.ResponseBody?.Contains("ErrorType: ExpirationDate Description: Expiration date is in the past") == true))
                {
                    InvokeOnMainThread(() =>
                    {
                        _messageService.ShowAlert(AppResources.Travels_Expiration_Date_Year);
                    });
                }
                else if (httpClientApiException.StatusCode == HttpStatusCode.InternalServerError && httpClientApiException.ResponseBody?.Contains("ErrorType: AccountNumberFailedModulousCheck") == true)
                {
                    InvokeOnMainThread(async () =>
                    {
                        await _messageService.ShowAlert(AppResources.Dialog_Error_Invalid_Account_Number);
                    });
                }
                else if (httpClientApiException.StatusCode == HttpStatusCode.InternalServerError && httpClientApiException.ResponseBody?.Contains("Error el procesar la reserva, revise los datos de pago") == true)
                {
                    InvokeOnMainThread(async () =>
                    {
                        await _messageService.ShowAlert(AppResources.Dialog_Error_Invalid_Payment_Data);
                    });
                }
                else if (httpClientApiException.StatusCode == HttpStatusCode.PreconditionFailed && string.IsNullOrEmpty(httpClientApiException.ResponseBody))
                {
                    InvokeOnMainThread(async () =>
                    {
                        await _messageService.ShowAlert(AppResources.Dialog_Error_Invalid_Enough_Points);
                    });
                }
                else if (httpClientApiException.StatusCode == HttpStatusCode.PreconditionFailed)
                {
                    InvokeOnMainThread(async () =>
                    {
                        await _messageService.ShowAlert(httpClientApiException.ResponseBody);
                    });
                }
                else
                {
                    // A known status code with unmatched text falls back to the base handling.
                    base.ProcessException(ex);
                }
            }
            else
            {
                base.ProcessException(ex);
            }
        }
    }
}
