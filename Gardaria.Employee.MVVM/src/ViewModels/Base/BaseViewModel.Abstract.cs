/*
 * Provides the shared base for this app's MvvmCross view models. The constructor resolves every
 * service from Mvx.IoCProvider and subscribes a connection-change handler. The sealed Initialize
 * loads the signed-in employee into bindable properties through CompleteData and then runs the
 * overridable InitializeAsync, so subclasses hook in through InitializeAsync. Derived classes wrap
 * their work in TryRun, TryLoad, TryCalendarRun, ManagedDataLoadAsync or ManagedRetryLoad, which
 * catch exceptions and report them through ProcessException, toasts or dialogs instead of letting
 * them escape. Connection subscriptions are renewed on each ViewAppeared and dropped on
 * ViewDisappeared, and screen analytics share static state through BaseUtils._oldActivity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Logging;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Entities.DataModel.Users;
using Gardaria.Employee.Entities.Exceptions;
using Gardaria.Employee.MVVM.Converters;
using Gardaria.Employee.MVVM.Extensions;
using Gardaria.Employee.MVVM.Helpers;
using Gardaria.Employee.MVVM.IViewModels;
using Gardaria.Employee.MVVM.Models.Enums;
using Gardaria.Employee.MVVM.Utils;
using Gardaria.Employee.Notify.Api.Contracts;
using Gardaria.Employee.Notify.Services.IServices;
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.Services.Models;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.Permissions.ValueObject;
using WelsaLin.Services.Services;
using WelsaLin.UseCases.Permissions;
using Xamarin.Essentials;
using Xamarin.Forms;
using AppResources = Gardaria.Employee.Notify.Resources.AppResources;
using CommonResources = Gardaria.Employee.Resources.AppResources;
using StaffResources = Gardaria.Employee.Staff.Resources.AppResources;

namespace Gardaria.Employee.MVVM.ViewModels.Base
{
    public abstract class BaseViewModel : MvxViewModel, IBaseViewModel
    {
        /// <summary>
        /// Default retry budget for ManagedRetryLoad. With 3, attempts 0, 1 and 2 each offer a
        /// Retry dialog on failure; attempt 3 fails straight to the final alert, so the load can
        /// run up to four times.
        /// </summary>
        private const int _defaultMaxRetryAttempts = 3;
        /// <summary>
        /// Sentinel for "no crew id". CompleteData keeps it for non-crew users, and logging sends
        /// an empty crew string instead of "-1".
        /// </summary>
        protected const int InvalidCrewId = -1;
        /// <summary>
        /// Calendar name matched exactly, case-sensitively, by GetOrSetGlobalCalendar when it looks
        /// for an existing device calendar before creating one.
        /// </summary>
        private const string _gardariaPeopleCalendar = "Gardaria People";

        private readonly ILogoutService _logoutService;
        private readonly GetFunctionalitiesPermissionsSavedInLocalApplicationService
            _permissionsFromLocalService;
        private readonly GetFunctionalitiesPermissionsAndSaveInLocalApplicationService
            _getsAndSavePermissionsInLocalService;

        protected readonly IManagementUser _managementUser;
        protected readonly IManagementLogin _managementLogin;
        protected readonly IManagementEmployee _managementEmployee;
        protected readonly IManagementSettings _managementSettings;
        protected readonly IPermissionsService _permissionsService;
        protected readonly IManagementAnalytics _managementAnalytics;

        protected readonly IMvxNavigationService _navigationService;
        protected readonly IRemoteConfigConverter _remoteConfigConverter;
        protected readonly IManagementUsabillaKeys _managementUsabillaKeys;
        protected readonly IRemoteConfigurationService _remoteConfigurationService;
        protected readonly INotifyDialogService _messageService;
        protected readonly ICalendarService _calendarService;
        protected readonly IConnectionService _connectionService;
        protected readonly ITranslationService _translationService;
        protected readonly ILoggerService _loggerService;
        protected readonly IMvxLog _log;
        protected readonly INotificationsService _notificationService;
        protected readonly IToastService _toastService;
        protected readonly IViewModelResolverService _viewModelResolverService;
        protected readonly ISnackBarService _snackBarService;
        protected readonly IOpenAppOrStoreService _openAppOrStoreService;
        protected readonly IConfigurationService _configurationService;
        protected readonly GetApplicationDataIfNotExistService
            ApplicationDataIfNotExistService;
        protected readonly INotifyApiConfiguration _notifyApiConfiguration;

        /// <summary>
        /// Handler kept in a field so the same delegate is removed before it is added again,
        /// leaving one subscription after repeated registrations.
        /// </summary>
        protected readonly Action _connectionChangedAction;
        protected readonly IBackgroundUpdateManager BackgroundUpdateManager;
        /// <summary>
        /// Set by DoCloseAsync so the navigation close runs at most once per instance.
        /// </summary>
        protected bool _closed;
        /// <summary>
        /// Set by ManagedDataLoadAsync when it skips a load, so its first-time check is not
        /// repeated.
        /// </summary>
        protected bool _isErrorShowed;
        /// <summary>
        /// Results of the last permission request in TryCalendarRun; both must be Granted before
        /// the calendar body runs.
        /// </summary>
        protected PermissionStatus _calendarReadStatus;
        protected PermissionStatus _calendarWriteStatus;

        private CurrentApplicationEnum _currentApplication;

        private bool _isLoading;
        private string _isBusyText;
        private bool _isBusy;
        private bool _isRefreshing;
        private bool _isCrew;
        private bool _isIntialized;
        private bool _isConnected;
        private string _userName = string.Empty;

        private string _check;
        /// <summary>
        /// Stays InvalidCrewId until CompleteData finds a crew user.
        /// </summary>
        private int _crewId = InvalidCrewId;
        private string _rankCode;
        private string _base;
        private EmployeeUser _user;

        public static Page CurrentPage => NavigationHelper.CurrentFormsPage();
        /// <summary>
        /// Filled only by LoadNotifyPermissionsAsync and left null until one of its lookups
        /// succeeds.
        /// </summary>
        protected IEnumerable<Functionality> NotifyPermissions { get; private set; }

        /// <summary>
        /// Lazily set by TryCalendarRun through GetOrSetGlobalCalendar; FindEventExistsAsync
        /// queries events in this calendar.
        /// </summary>
        public Calendar Calendar { get; set; }
        /// <summary>
        /// Callers waiting for this view model to close can await it; ViewDestroy cancels it if it
        /// is still pending when the view finishes.
        /// </summary>
        public TaskCompletionSource<object> CloseCompletionSource { get; set; }
        public IMvxNavigationService NavigationService => _navigationService;
        public CurrentApplicationEnum CurrentApplication
        {
            get => _currentApplication;
            set => SetProperty(ref _currentApplication, value);
        }
        public bool IsLoading
        {
            get => _isLoading;
            set => SetProperty(ref _isLoading, value);
        }
        public string IsBusyText
        {
            get => _isBusyText;
            set => SetProperty(ref _isBusyText, value);
        }
        public bool IsBusy
        {
            get => _isBusy;
            set => SetProperty(ref _isBusy, value);
        }
        public bool IsRefreshing
        {
            get => _isRefreshing;
            set => SetProperty(ref _isRefreshing, value);
        }
        public bool IsCrew
        {
            get => _isCrew;
            set => SetProperty(ref _isCrew, value);
        }
        public bool IsIntialized
        {
            get => _isIntialized;
            set => SetProperty(ref _isIntialized, value);
        }
        public bool IsConnected
        {
            get => _isConnected;
            set => SetProperty(ref _isConnected, value);
        }
        public string UserName
        {
            get => _userName;
            set => SetProperty(ref _userName, value);
        }
        public string Check
        {
            get => _check;
            set => SetProperty(ref _check, value);
        }
        public int CrewId
        {
            get => _crewId;
            set => SetProperty(ref _crewId, value);
        }
        public string RankCode
        {
            get => _rankCode;
            set => SetProperty(ref _rankCode, value);
        }
        public string Base
        {
            get => _base;
            set => SetProperty(ref _base, value);
        }
        public EmployeeUser User
        {
            get => _user;
            set => SetProperty(ref _user, value);
        }

        /// <summary>
        /// Each read of these properties builds a new command, and the canExecute delegate returns
        /// true, so bound controls are never disabled by it.
        /// </summary>
        public IMvxAsyncCommand CmdCloseSession =>
                new MvxAsyncCommand(DoCloseSessionAsync, () => true);
        public IMvxAsyncCommand CmdGoNotify =>
            new MvxAsyncCommand(DoStartNotifyInnerAsync, () => true);
        public IMvxAsyncCommand CmdGoStaff =>
            new MvxAsyncCommand(DoStartStaffInnerAsync, () => true);
        public IMvxCommand TapWifiIconCommand => new MvxCommand(TapWifiIcon);

        /// <summary>
        /// Services are resolved in declaration order. The connection handler is registered before
        /// the remaining services, and the synchronous IsConnected() check seeds the property
        /// before any connection event arrives.
        /// </summary>
        protected BaseViewModel()
        {
            _remoteConfigConverter = Mvx.IoCProvider.Resolve<IRemoteConfigConverter>();
            _managementUsabillaKeys =
                Mvx.IoCProvider.Resolve<IManagementUsabillaKeys>();
            _managementSettings = Mvx.IoCProvider.Resolve<IManagementSettings>();

            _messageService = Mvx.IoCProvider.Resolve<INotifyDialogService>();
            _managementUser =
                Mvx.IoCProvider.GetSingleton<IManagementUser>();
            _managementLogin =
                Mvx.IoCProvider.GetSingleton<IManagementLogin>();
            _navigationService = Mvx.IoCProvider.Resolve<IMvxNavigationService>();
            _connectionService = Mvx.IoCProvider.Resolve<IConnectionService>();
            _translationService = Mvx.IoCProvider.Resolve<ITranslationService>();
            _loggerService = Mvx.IoCProvider.Resolve<ILoggerService>();
            _log = Mvx.IoCProvider.Resolve<IMvxLog>();
            _notificationService = Mvx.IoCProvider.Resolve<INotificationsService>();
            _logoutService = Mvx.IoCProvider.Resolve<ILogoutService>();
            _viewModelResolverService = Mvx.IoCProvider.Resolve<IViewModelResolverService>();
            _configurationService = Mvx.IoCProvider.Resolve<IConfigurationService>();
            _remoteConfigurationService = Mvx.IoCProvider.Resolve<IRemoteConfigurationService>();
            Mvx.IoCProvider.TryResolve(out _toastService);
            _toastService = Mvx.IoCProvider.Resolve<IToastService>();
            BackgroundUpdateManager = Mvx.IoCProvider.Resolve<IBackgroundUpdateManager>();
            _notifyApiConfiguration = Mvx.IoCProvider.Resolve<INotifyApiConfiguration>();

            _connectionChangedAction = _connectionChangedAction ?? ConnectionChange;
            // Removing before adding keeps a single subscription even if this handler was already
            // registered.
            _connectionService.RemoveOnConnectionChanged(_connectionChangedAction);
            _connectionService.AddOnConnectionChanged(_connectionChangedAction);

            _snackBarService =
                Mvx.IoCProvider.Resolve<ISnackBarService>();
            _managementAnalytics =
                Mvx.IoCProvider.Resolve<IManagementAnalytics>();
            _calendarService =
                Mvx.IoCProvider.Resolve<ICalendarService>();
            _permissionsService =
                Mvx.IoCProvider.Resolve<IPermissionsService>();
            _openAppOrStoreService =
                Mvx.IoCProvider.Resolve<IOpenAppOrStoreService>();
            _managementEmployee =
                Mvx.IoCProvider.Resolve<IManagementEmployee>();
            ApplicationDataIfNotExistService =
                Mvx.IoCProvider.Resolve<GetApplicationDataIfNotExistService>();
            _permissionsFromLocalService =
                Mvx.IoCProvider.Resolve<GetFunctionalitiesPermissionsSavedInLocalApplicationService>();
            _getsAndSavePermissionsInLocalService =
                Mvx.IoCProvider.Resolve<GetFunctionalitiesPermissionsAndSaveInLocalApplicationService>();
            IsConnected = _connectionService.IsConnected();
        }

        /// <summary>
        /// Sealed so every subclass gets the same load order; subclasses override InitializeAsync
        /// instead.
        /// </summary>
        public sealed async override Task Initialize()
        {
            await base.Initialize();
            // No indicator property name is passed, so no flag is toggled, and failures in
            // CompleteData or InitializeAsync end in ProcessException.
            await ManagedDataLoadAsync(LoadUserAndAsyncInitialize);
        }

        /// <summary>
        /// CompleteData runs first so User, CrewId, RankCode and Base are populated before a
        /// subclass's InitializeAsync reads them.
        /// </summary>
        private async Task LoadUserAndAsyncInitialize()
        {
            await CompleteData();
            await InitializeAsync();
        }

        /// <summary>
        /// Override point for subclass startup work; runs after the user data is loaded and inside
        /// ManagedDataLoadAsync's exception handling.
        /// </summary>
        public virtual Task InitializeAsync()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// In the pro configuration the tap does nothing; otherwise the connection service is asked
        /// to simulate losing the connection.
        /// </summary>
        private void TapWifiIcon()
        {
            if (_configurationService.IsPro())
                return;
            _connectionService.FakeNoConnection();
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            // Re-subscribe because ViewDisappeared removes the handler, and refresh IsConnected,
            // since events may have been missed while the view was hidden.
            _connectionService.RemoveOnConnectionChanged(_connectionChangedAction);
            _connectionService.AddOnConnectionChanged(_connectionChangedAction);
            IsConnected = _connectionService.IsConnected();
            // IsDifferentModelFromLastOne is evaluated first and records this type name even for
            // assemblies whose name contains "Staff", which are then not tracked. Returning to the
            // same screen type twice in a row, e.g. A then A, tracks only once.
            if (IsDifferentModelFromLastOne() == false
                || GetType().Assembly.FullName.Contains("Staff"))
            {
                return;
            }

            var classActivityNameToTrack = this.GetCustomTypeName();
            // For report screens the tracked name comes from the report customization's type, so
            // each report type is logged under its own name rather than the shared form view
            // model.
            if (classActivityNameToTrack.Contains("GenericReport")
                || classActivityNameToTrack.Contains("SubReport"))
            {
                classActivityNameToTrack =
                    ((GenericFormViewModel)this).GetReportCostumization().GetCustomTypeName();
            }
            _managementAnalytics.TrackScreenEvent(classActivityNameToTrack);
        }

        /// <summary>
        /// The handler is removed while the view is hidden; a failure to unsubscribe is logged
        /// through ProcessException rather than crashing the view lifecycle.
        /// </summary>
        public override void ViewDisappeared()
        {
            base.ViewDisappeared();
            try
            {
                _connectionService.RemoveOnConnectionChanged(_connectionChangedAction);
            }
            catch (Exception exception)
            {
                ProcessException(exception);
            }
        }

        /// <summary>
        /// Returns true at once when connected. When offline it can await a dialog (localized, or
        /// English-only when translate is false), show a snackbar, do both or do neither, and then
        /// returns false.
        /// </summary>
        public async Task<bool> CheckConnection(bool hasToShowDialog = true, bool translate = true,
            bool showSnackBar = false)
        {
            if (_connectionService.IsConnected())
            {
                return true;
            }

            if (hasToShowDialog)
            {
                string title = AppResources.NoConnection_Dialog_Title;
                string description = AppResources.NoConnection_Dialog_Desc;
                string okText = AppResources.DisplayAlert_Default_Button_OK;
                if (!translate)
                {
                    title = AppResources.NoConnection_Dialog_Title_OnlyEnglish;
                    description = AppResources.NoConnection_Dialog_Desc_OnlyEnglish;
                    okText = AppResources.DisplayAlert_Default_Button_OK_OnlyEnglish;
                }
                await _messageService.ShowTitleImageAlert(title, description, okText);
            }

            if (showSnackBar)
            {
                _snackBarService.ShowSnack(
                    AppResources.NoConnection_SnackBar_Desc, 
                    snackColor: Color.FromRgb(210, 70, 12));
            }

            return false;
        }

        /// <summary>
        /// Only a finishing view cancels the pending close source, so awaiting callers observe a
        /// TaskCanceledException; a view that is not finishing leaves it untouched.
        /// </summary>
        public override void ViewDestroy(bool viewFinishing = true)
        {
            if (viewFinishing && CloseCompletionSource != null
                && !CloseCompletionSource.Task.IsCompleted &&
                !CloseCompletionSource.Task.IsFaulted)
            {
                CloseCompletionSource?.TrySetCanceled();
            }
            base.ViewDestroy(viewFinishing);
        }

        /// <summary>
        /// Shows the generic error snackbar, in English only when requested, using the same colour
        /// as the offline snackbar.
        /// </summary>
        public void ShowGenericError(bool onlyEnglish = false)
        {
            _snackBarService.ShowSnack(
                onlyEnglish
                ? AppResources.SnackBar_Generic_Error_OnlyEnglish
                    : AppResources.SnackBar_Generic_Error, 
                snackColor: Color.FromRgb(210, 70, 12));
        }

        /// <summary>
        /// Being async void, the connection service cannot await this, and exceptions thrown here
        /// do not reach the caller. Reachability comes from IsApiNotifyVisible, not IsConnected().
        /// The background update runs only when reachable, and subclasses are notified in both
        /// cases after the update finishes.
        /// </summary>
        public virtual async void ConnectionChange()
        {
            IsConnected = await _connectionService.IsApiNotifyVisible();
            if (IsConnected)
            {
                await BackgroundUpdateManager.Update();
            }
            OnConnectionStateChanged(IsConnected);
        }

        /// <summary>
        /// Default data load that completes immediately; subclasses override it to fetch their
        /// data.
        /// </summary>
        protected virtual Task LoadData()
        {
            return Task.FromResult(0);
        }

        /// <summary>
        /// The resolver supplies the tab view model instance, and navigation uses that instance.
        /// CmdGoNotify reaches this through DoStartNotifyInnerAsync, so overrides are honoured.
        /// </summary>
        protected virtual async Task DoStartNotifyAsync()
        {
            IMvxViewModel notifyTabsViewModel
                = _viewModelResolverService.GetNotifyTabsViewModel();
            await _navigationService.Navigate(notifyTabsViewModel);
        }

        /// <summary>
        /// Same pattern as DoStartNotifyAsync, for the staff home view model reached by CmdGoStaff.
        /// </summary>
        protected virtual async Task DoStartStaffAsync()
        {
            IMvxViewModel staffHomeViewModel
                = _viewModelResolverService.GetStaffHomeViewModel();
            await _navigationService.Navigate(staffHomeViewModel);
        }

        /// <summary>
        /// Shows the offline toast through ShowToast when the device reports no connection and
        /// showToast is true.
        /// </summary>
        protected virtual bool CanPerformApiOperation(bool showToast = true)
        {
            if (!_connectionService.IsConnected())
            {
                ShowToast(showToast);
            }
            return true;
        }


        /// <summary>
        /// Hook called by ConnectionChange with the freshly computed state; the base does nothing.
        /// </summary>
        protected virtual void OnConnectionStateChanged(bool isConnected)
        {
            //Do nothing.
        }

        /// <summary>
        /// Logs every exception first, tagged with the crew id as text (CrewId 1234 logs "1234",
        /// InvalidCrewId logs an empty string). TaskCanceledException is treated as an expected
        /// cancellation and returns early.
        /// </summary>
        protected virtual void ProcessException(Exception ex)
        {
            _loggerService.SaveException(ex,
                CrewId != InvalidCrewId ? CrewId.ToString() : string.Empty);
            string message;
            if (ex is ArgumentException)
            {
                message = ex.Message;
                if (ex.InnerException != null)
                {
                    _ = ex.InnerException.Message;
                }
            }
            else if (ex is TaskCanceledException)
            {
                _translationService.Translate(
                    "TaskCanceledExceptionMessage"); // Do not capture TaskCanceledException because is the way we have to cancel the login.
                return;
            }
            else if (ex is WebException)
            {
                message = ex.Message;
                if (ex.InnerException != null)
                {
                    message = ex.InnerException.Message;
                }
            }
        }

        protected virtual void ShowViewModelAndClearBackStack<TViewModel>()
                                                    where TViewModel : BaseViewModel
        {
            this.ShowViewModelAndClearBackStack<TViewModel>();
        }

        /// <summary>
        /// A null user returns early and leaves all properties at their defaults. For crew users
        /// CrewData must be non-null, otherwise the NullReferenceException goes to ProcessException
        /// and the later fields keep their previous values.
        /// </summary>
        protected virtual async Task CompleteData()
        {
            try
            {
                User = await _managementUser
                                .GetAsync();
                if (User == null)
                    return;
                UserName = User.GetEmailWithNoDomain();
                CrewId = User.IsCrew ? User.CrewData
                                           .CrewId : InvalidCrewId;
                RankCode = User.CrewData
                            ?.Rank;
                IsCrew = User.IsCrew;
                Base = User.CrewData
                         ?.Base;
                _check = User.CrewData
                          ?.Check;
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

        /// <summary>
        /// The flag is set before the await, so a second call made while navigation is closing this
        /// view model is ignored.
        /// </summary>
        protected virtual async Task DoCloseAsync()
        {
            if (!_closed)
            {
                _closed = true;
                await _navigationService.Close(this);
            }
        }

        /// <summary>
        /// Logout runs on the calling thread without toggling IsBusy; any failure is routed to
        /// ProcessException instead of being thrown.
        /// </summary>
        protected virtual async Task DoCloseSessionAsync()
        {
            await TryRun(async () => { await _logoutService.DoLogoutAsync(); }, false, false);
        }

        /// <summary>
        /// loadIndicatorPropertyName names a writable bool property on the runtime type, e.g.
        /// nameof(IsRefreshing), which is set true before the load and false in the finally block.
        /// A blank name or a failed reflection lookup means no indicator is toggled, and load
        /// failures go to ProcessException.
        /// </summary>
        protected async Task ManagedDataLoadAsync(Func<Task> dataLoad,
            string loadIndicatorPropertyName = null)
        {
            if (!_isErrorShowed && !CanPerformApiOperation())
            {
                _isErrorShowed = true;
                return;
            }

            Task showErrorAlertTask = null;
            PropertyInfo loadIndicatorProperty;
            try
            {
                loadIndicatorProperty = string.IsNullOrWhiteSpace(loadIndicatorPropertyName)
                    ? null
                    : GetType().GetProperty(loadIndicatorPropertyName);
            }
            catch (Exception)
            {
                loadIndicatorProperty = null;
            }

            try
            {
                if (loadIndicatorProperty != null)
                {
                    loadIndicatorProperty.SetValue(this, true);
                }

                await dataLoad();
            }
            catch (Exception exc)
            {
                ProcessException(exc);
            }
            finally
            {
                if (loadIndicatorProperty != null)
                {
                    loadIndicatorProperty.SetValue(this, false);
                }

                if (showErrorAlertTask != null)
                {
                    await showErrorAlertTask.ConfigureAwait(false);
                }
            }
        }

        /// <summary>
        /// IsBusy is reset in finally even when the body throws. Exceptions are handled by
        /// ProcessException and not rethrown, so callers cannot tell success from failure. With
        /// newThread the body runs on the thread pool and must marshal UI work itself. A nested
        /// TryRun clears IsBusy when the inner call ends, while the outer call is still running.
        /// </summary>
        protected async Task TryRun(Func<Task> body, bool newThread = false,
            bool hasBusy = true)
        {
            try
            {
                if (hasBusy)
                {
                    IsBusy = true;
                }

                if (newThread)
                {
                    await Task.Run(body);
                }
                else
                {
                    await body();
                }
            }
            catch (Exception e)
            {
                ProcessException(e);
            }
            finally
            {
                if (hasBusy)
                {
                    IsBusy = false;
                }
            }
        }
        /// <summary>
        /// Same contract as TryRun but drives IsLoading, which is always reset in finally.
        /// </summary>
        protected async Task TryLoad(Func<Task> body, bool newThread = false)
        {
            try
            {
                IsLoading = true;

                if (newThread)
                {
                    await Task.Run(body);
                }
                else
                {
                    await body();
                }
            }
            catch (Exception e)
            {
                ProcessException(e);
            }
            finally
            {
                IsLoading = false;
            }
        }

        /// <summary>
        /// Starts the retry chain at attempt 0; see ManagedRetryLoadAsync for how the dialogs count
        /// attempts.
        /// </summary>
        protected Task ManagedRetryLoad(Func<Task> loadTask,
            Action onFailureCallback = null, int maxRetryAttempts = _defaultMaxRetryAttempts)
        {
            return
                ManagedRetryLoadAsync(
                    loadTask,
                    onFailureCallback,
                    0,
                    maxRetryAttempts);
        }

        /// <summary>
        /// Read permission is requested before write. If either is denied, a toast is shown and the
        /// body is skipped, while finally still clears IsBusy. The calendar is resolved once per
        /// instance; if that lookup fails, Calendar stays null and the body still runs.
        /// </summary>
        protected async Task TryCalendarRun(Func<Task> body, bool newThread = false, bool hasBusy = true)
        {
            try
            {
                if (hasBusy)
                    IsBusy = true;

                _calendarReadStatus = await _permissionsService.CheckAndRequestPermissionAsync(new Permissions.CalendarRead());
                _calendarWriteStatus = await _permissionsService.CheckAndRequestPermissionAsync(new Permissions.CalendarWrite());

                if (_calendarReadStatus != PermissionStatus.Granted
                    || _calendarWriteStatus != PermissionStatus.Granted)
                {
                    _toastService.LongAlert(StaffResources.Holidays_Detail_Add_To_Calendar_Label_Error_Label);
                    return;
                }

                if (_calendarReadStatus == PermissionStatus.Granted &&
                    _calendarWriteStatus == PermissionStatus.Granted)
                {
                    if (Calendar == null)
                        await GetOrSetGlobalCalendar();

                    if (newThread)
                        await Task.Run(body);
                    else
                        await body();
                }
            }
            catch (Exception e)
            {
                ProcessException(e);
            }
            finally
            {
                if (hasBusy)
                    IsBusy = false;
            }
        }

        /// <summary>
        /// The first device calendar whose name matches exactly is reused; otherwise a new one is
        /// created with a fixed colour. Errors go to ProcessException and leave Calendar unchanged.
        /// </summary>
        protected async Task GetOrSetGlobalCalendar()
        {
            try
            {
                List<Calendar> calendars = (await _calendarService.GetCalendarsAsync()).Where(calendar => calendar.Name == _gardariaPeopleCalendar).ToList();
                if (calendars.Any())
                {
                    Calendar = calendars.FirstOrDefault();
                    return;
                }

                Calendar = await _calendarService.AddOrUpdateCalendarAsync(new Calendar { Name = _gardariaPeopleCalendar, Color = "#FFCC00" });
            }
            catch (Exception exception)
            {
                ProcessException(exception);
            }
        }

        /// <summary>
        /// Searches Calendar between the two dates and returns the first event whose name matches
        /// exactly, or null when there are none. Exceptions are not caught here, so call it inside
        /// TryCalendarRun or similar.
        /// </summary>
        protected async Task<CalendarEvent> FindEventExistsAsync(string eventName, DateTime startDate, DateTime endDate)
        {
            var events = await _calendarService.GetEventsAsync(Calendar, startDate, endDate);
            if (events != null && events.Count > 0)
            {
                return events.FirstOrDefault(e => e.Name == eventName);
            }
            return null;
        }

        /// <summary>
        /// Returns false in every path. When showToast is true it picks the no-internet or
        /// no-server text, then toasts on the main thread if a toast service exists, or falls back
        /// to an alert dialog.
        /// </summary>
        protected bool ShowToast(bool showToast, bool serverVisibility = true)
        {
            if (!showToast)
            {
                return false;
            }
            string notConnectedStr = AppResources.Toast_NoInternetConnection;
            if (!serverVisibility)
            {
                notConnectedStr = AppResources.Toast_NoServerVisibility;
            }

            if (_toastService != null)
            {
                InvokeOnMainThread(() => { _toastService.ShortAlert(notConnectedStr); });
            }
            else
            {
                _messageService.ShowAlert(notConnectedStr);
            }
            return false;
        }

        /// <summary>
        /// True only for a first-time call while offline; any later call returns false regardless
        /// of the connection.
        /// </summary>
        protected bool CheckThereIsNoConnAndIsFirstTime(bool isFirstTime)
        {
            return isFirstTime && !_connectionService.IsConnected();
        }

        /// <summary>
        /// Compares the runtime type name with a static shared by all view models and records it
        /// when it differs. For screens A, B, B the calls return true, true, false.
        /// </summary>
        protected bool IsDifferentModelFromLastOne()
        {
            var result = !BaseUtils._oldActivity.Equals(GetType().Name);
            if (result)
            {
                BaseUtils._oldActivity = GetType().Name;
            }
            return result;
        }

        /// <summary>
        /// Raises one change notification per name, in the order given; passing no names raises
        /// nothing.
        /// </summary>
        protected void RaisePropertiesChanged(params string[] propertyNames)
        {
            foreach (var propertyName in propertyNames)
            {
                RaisePropertyChanged(propertyName);
            }
        }

        /// <summary>
        /// A non-empty local list wins without a network call. An empty or failed local read falls
        /// through to the remote service only when connected. It returns false when offline or when
        /// the remote call fails, leaving NotifyPermissions unchanged, and a successful remote
        /// result is accepted even if it is empty.
        /// </summary>
        protected async Task<bool> LoadNotifyPermissionsAsync()
        {
            OperationResult<IEnumerable<Functionality>> permissionsFromLocalResult =
                await _permissionsFromLocalService.ExecuteAsync();
            if (permissionsFromLocalResult.IsSuccess)
            {
                List<Functionality> permissionsFromLocalData = permissionsFromLocalResult.Data
                                                                                          .ToList();
                if (permissionsFromLocalData.Any())
                {
                    NotifyPermissions = permissionsFromLocalData;
                    return true;
                }
            }

            if (!_connectionService.IsConnected())
                return false;

            OperationResult<IEnumerable<Functionality>> permissionsServiceResult =
                await _getsAndSavePermissionsInLocalService.ExecuteAsync();

            if (!permissionsServiceResult.IsSuccess)
            {
                return false;
            }
            NotifyPermissions = permissionsServiceResult.Data;
            return true;
        }

        /// <summary>
        /// Missing crew or staff info is reported with a toast and never retried. Other failures
        /// show the dialogs on the main thread: OK runs onFailureCallback, and Retry reloads with
        /// the attempt incremented. The returned task completes without waiting for the user's
        /// choice, so retries happen later from the dialog action.
        /// </summary>
        private async Task ManagedRetryLoadAsync(Func<Task> loadTask, Action onFailureCallback, int loadAttempt,
            int maxRetryAttempts)
        {

            try
            {
                await loadTask();
            }
            catch (MissingCrewInfoException ex)
            {
                 await ManageMissingUserInfoAsync(ex, ex.Msg);
            }
            catch (MissingStaffInfoException ex)
            {
                await ManageMissingUserInfoAsync(ex, ex.Msg);
            }
            catch (Exception ex)
            {
                InvokeOnMainThread(() =>
                {
                    if (loadAttempt < maxRetryAttempts)
                    {
                        _messageService.ShowConfirmation(
                            CommonResources.Error_Fatal_Generic,
                            string.Empty,
                            CommonResources.Dialog_OkButton,
                            onFailureCallback,
                            CommonResources.Dialog_RetryButton,
                            async () => await ManagedRetryLoadAsync(loadTask, onFailureCallback, ++loadAttempt, maxRetryAttempts));
                        return;
                    }

                    // Budget exhausted: a final alert runs onFailureCallback on accept, and only
                    // this last failure is logged through ProcessException.
                    _messageService.ShowAlert(
                       string.Empty,
                       CommonResources.Error_Fatal_Generic,
                            CommonResources.Dialog_AcceptButton,
                            onFailureCallback);
                    ProcessException(ex);
                });
            }


        }

        /// <summary>
        /// Logs the exception with the same crew-id tagging as ProcessException, then shows the
        /// exception's message as a toast on the main thread when a toast service is available.
        /// </summary>
        private async Task ManageMissingUserInfoAsync(Exception ex, string message)
        {
            await _loggerService.SaveException(ex,
                CrewId != InvalidCrewId ? CrewId.ToString() : string.Empty);

            if (_toastService != null)
            {
                await InvokeOnMainThreadAsync(() => { _toastService.ShortAlert(message); });
            }
        }

        /// <summary>
        /// Wrapper used by CmdGoNotify so the command calls the virtual DoStartNotifyAsync and
        /// picks up any override.
        /// </summary>
        private async Task DoStartNotifyInnerAsync()
        {
            await DoStartNotifyAsync();
        }

        /// <summary>
        /// Wrapper used by CmdGoStaff so the command calls the virtual DoStartStaffAsync and picks
        /// up any override.
        /// </summary>
        private async Task DoStartStaffInnerAsync()
        {
            await DoStartStaffAsync();
        }
    }
}
