/*
 * Abstract base for the app's view models. Its constructor resolves shared services from the
 * MvvmCross container and subscribes to connection changes, keeping IsConnected current. During
 * navigation, Initialize loads the current user before calling the InitializeAsync hook, so
 * overrides can rely on User. A connection change runs a background update when online and then
 * calls OnConnectionStateChanged; the subscription is dropped when the view is destroyed for good.
 * It also offers helpers for connection checks, loading notify permissions, exception logging and
 * snackbar messages, plus commands that navigate to the notify and staff screens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Entities.DataModel.Users;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Notify.Services.IServices;
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.Services.Models;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.Permissions.ValueObject;
using WelsaLin.UseCases.Permissions;
using WelsaLin.Services.Services;

namespace Gardaria.Employee.MVVM.ViewModels.Base.New
{
    public abstract class BaseViewModel : MvxViewModel
    {
        #region Fields

        private bool _isBusy;

        private string _busyText;

        private bool _isConnected;

        private bool _isRefreshing;

        private EmployeeUser _user;

        /// <summary>
        /// Set only by LoadNotifyPermissionsAsync, so it stays null until that call succeeds.
        /// </summary>
        protected IEnumerable<Functionality> NotifyPermissions
        {
            get;
            private set;
        }

        /// <summary>
        /// First source tried by LoadNotifyPermissionsAsync.
        /// </summary>
        private readonly GetFunctionalitiesPermissionsSavedInLocalApplicationService _permissionsFromLocalService;

        /// <summary>
        /// Second source in LoadNotifyPermissionsAsync, used only when the local result fails or is
        /// empty and a connection is present.
        /// </summary>
        private readonly GetFunctionalitiesPermissionsAndSaveInLocalApplicationService
            _getsAndSavePermissionsInLocalService;

        #endregion

        #region Services

        protected readonly ILoggerService Log;

        protected readonly IToastService ToastService;

        protected readonly ISnackBarService SnackBarService;

        protected readonly IManagementUser ManagementUser;

        protected readonly INotifyDialogService MessageService;

        protected readonly IConnectionService ConnectionService;

        protected readonly IMvxNavigationService NavigationService;

        protected readonly IConfigurationService ConfigurationService;

        protected readonly IBackgroundUpdateManager BackgroundUpdateManager;

        protected readonly IBottomSheetDialogService BottomSheetDialogService;

        protected readonly IViewModelResolverService ViewModelResolverService;

        protected readonly IBaseFirebaseAnalyticsService FirebaseAnalyticsService;

        protected readonly IRemoteConfigurationService RemoteConfigurationService;

        protected readonly GetApplicationDataIfNotExistService ApplicationDataIfNotExistService;

        #endregion

        #region Properties

        /// <summary>
        /// These setters raise PropertyChanged on every assignment, even when the value is
        /// unchanged.
        /// </summary>
        public bool IsConnected
        {
            get { return _isConnected; }

            protected set
            {
                _isConnected = value;
                RaisePropertyChanged(() => IsConnected);
            }
        }

        public bool IsBusy
        {
            get { return _isBusy; }

            protected set
            {
                _isBusy = value;
                RaisePropertyChanged(() => IsBusy);
            }
        }

        public string BusyText
        {
            get { return _busyText; }

            protected set
            {
                _busyText = value;
                RaisePropertyChanged(() => BusyText);
            }
        }

        public bool IsRefreshing
        {
            get { return _isRefreshing; }

            set
            {
                _isRefreshing = value;
                RaisePropertyChanged(() => IsRefreshing);
            }
        }

        /// <summary>
        /// Setting User also updates the analytics service's current user. A null user is passed as
        /// EmployeeUser.NullEmployeeUser, so that call never receives null.
        /// </summary>
        public EmployeeUser User
        {
            get { return _user; }

            set
            {
                _user = value;
                FirebaseAnalyticsService.SetCurrentUser(_user ?? EmployeeUser.NullEmployeeUser);
                RaisePropertyChanged(() => User);
            }
        }

        /// <summary>
        /// Expression-bodied, so each read builds a new command, and the always-true CanExecute
        /// keeps it enabled. Execution reaches the virtual DoStartNotifyAsync through a private
        /// wrapper.
        /// </summary>
        public IMvxAsyncCommand CmdGoNotify => new MvxAsyncCommand(DoStartNotifyInnerAsync, () => true);

        public IMvxAsyncCommand CmdGoStaff => new MvxAsyncCommand(DoStartStaffInnerAsync, () => true);

        /// <summary>
        /// Runs TapWifiIcon, which does nothing when IsPro is true.
        /// </summary>
        public MvxCommand WifiIconCommand => new MvxCommand(TapWifiIcon);

        #endregion

        #region Constructors

        /// <summary>
        /// Resolves every service from the MvvmCross IoC container, so all of them must be
        /// registered before any view model is constructed. IManagementUser is fetched as a
        /// singleton.
        /// </summary>
        protected BaseViewModel()
        {
            MessageService = Mvx.IoCProvider.Resolve<INotifyDialogService>();
            ManagementUser = Mvx.IoCProvider.GetSingleton<IManagementUser>();
            NavigationService = Mvx.IoCProvider.Resolve<IMvxNavigationService>();
            ConnectionService = Mvx.IoCProvider.Resolve<IConnectionService>();
            Log = Mvx.IoCProvider.Resolve<ILoggerService>();
            ToastService = Mvx.IoCProvider.Resolve<IToastService>();
            SnackBarService = Mvx.IoCProvider.Resolve<ISnackBarService>();
            BackgroundUpdateManager = Mvx.IoCProvider.Resolve<IBackgroundUpdateManager>();
            ConfigurationService = Mvx.IoCProvider.Resolve<IConfigurationService>();
            RemoteConfigurationService = Mvx.IoCProvider.Resolve<IRemoteConfigurationService>();
            BottomSheetDialogService = Mvx.IoCProvider.Resolve<IBottomSheetDialogService>();
            ViewModelResolverService = Mvx.IoCProvider.Resolve<IViewModelResolverService>();
            FirebaseAnalyticsService = Mvx.IoCProvider.Resolve<IBaseFirebaseAnalyticsService>();
            ApplicationDataIfNotExistService = Mvx.IoCProvider.Resolve<GetApplicationDataIfNotExistService>();

            _permissionsFromLocalService = Mvx.IoCProvider.Resolve<GetFunctionalitiesPermissionsSavedInLocalApplicationService>();
            _getsAndSavePermissionsInLocalService = Mvx.IoCProvider.Resolve<GetFunctionalitiesPermissionsAndSaveInLocalApplicationService>();

            // Subscribes ConnectionChange after removing any earlier registration of it.
            // ViewDestroy detaches it when the view finishes.
            ConnectionService.RemoveOnConnectionChanged(ConnectionChange);
            ConnectionService.AddOnConnectionChanged(ConnectionChange);
            // Seeds IsConnected so bindings have a value before any connection change arrives.
            IsConnected = ConnectionService.IsConnected();
        }

        #endregion

        /// <summary>
        /// Virtual navigation targets that CmdGoNotify and CmdGoStaff call, so overriding one
        /// changes where its command leads.
        /// </summary>
        protected virtual async Task DoStartNotifyAsync()
        {
            var notifyViewModel = ViewModelResolverService.GetNotifyTabsViewModel();
            await NavigationService.Navigate(notifyViewModel);
        }

        protected virtual async Task DoStartStaffAsync()
        {
            var staffViewModel = ViewModelResolverService.GetStaffHomeViewModel();
            await NavigationService.Navigate(staffViewModel);
        }

        /// <summary>
        /// Tries the local source first and returns true if it succeeds with at least one
        /// permission. A failed or empty local result falls back to the second source, but only
        /// when connected; offline it returns false and leaves NotifyPermissions untouched. For
        /// example, an empty local list while online leads to the second call, and if that succeeds
        /// NotifyPermissions is set to its data, even when that data is empty.
        /// </summary>
        protected async Task<bool> LoadNotifyPermissionsAsync()
        {
            OperationResult<IEnumerable<Functionality>> permissionsFromLocal =
                await _permissionsFromLocalService.ExecuteAsync();

            if (permissionsFromLocal.IsSuccess)
            {
                List<Functionality> permissionList = permissionsFromLocal.Data.ToList();

                if (permissionList.Any())
                {
                    NotifyPermissions = permissionList;
                    return true;
                }
            }

            if (!ConnectionService.IsConnected())
            {
                return false;
            }

            var permissionsFromService = await _getsAndSavePermissionsInLocalService.ExecuteAsync();

            if (!permissionsFromService.IsSuccess)
            {
                return false;
            }

            NotifyPermissions = permissionsFromService.Data;

            return true;
        }

        #region Methods

        /// <summary>
        /// Bound through WifiIconCommand. When IsPro is true the tap is ignored; otherwise
        /// ConnectionService.FakeNoConnection is called.
        /// </summary>
        private void TapWifiIcon()
        {
            if (ConfigurationService.IsPro())
            {
                return;
            }

            ConnectionService.FakeNoConnection();
        }

        #region Public Methods

        /// <summary>
        /// User is awaited before InitializeAsync, so overrides of InitializeAsync see the loaded
        /// user. Swapping these two lines would leave User unset there.
        /// </summary>
        private async Task LoadUserAndAsyncInitialize()
        {
            User = await ManagementUser.GetAsync();
            await InitializeAsync();
        }

        /// <summary>
        /// Navigation's initialization step: loads the user, then runs InitializeAsync.
        /// </summary>
        public override async Task Initialize()
        {
            // base.Initialize completes before the user is loaded.
            await base.Initialize();
            await LoadUserAndAsyncInitialize();
        }

        /// <summary>
        /// Hook for derived view models, called from Initialize after User is set. The default does
        /// nothing.
        /// </summary>
        public virtual Task InitializeAsync()
        {
            return Task.CompletedTask;
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
        }

        /// <summary>
        /// Only a finishing view detaches the connection handler. When viewFinishing is false, the
        /// view model keeps receiving connection changes.
        /// </summary>
        public override void ViewDestroy(bool viewFinishing = true)
        {
            if (viewFinishing)
            {
                ConnectionService.RemoveOnConnectionChanged(ConnectionChange);
            }

            base.ViewDestroy(viewFinishing);
        }

        /// <summary>
        /// Hook called from ConnectionChange after IsConnected is updated and, when connected,
        /// after the background update has finished.
        /// </summary>
        public virtual void OnConnectionStateChanged(bool isConnected)
        {
        }

        /// <summary>
        /// Returns true at once when connected. Otherwise it returns false after optionally
        /// awaiting a dialog and then optionally showing a snackbar, and both can appear in one
        /// call. For example, CheckConnection(true, false) shows the English-only dialog and no
        /// snackbar.
        /// </summary>
        public async Task<bool> CheckConnection(bool hasToShowDialog = true, bool translate = true, bool showSnackBar = false)
        {
            if (ConnectionService.IsConnected())
            {
                return true;
            }
            else
            {
                if (hasToShowDialog)
                {
                    var dialogTitle = AppResources.NoConnection_Dialog_Title;
                    var dialogDesc = AppResources.NoConnection_Dialog_Desc;
                    var dialogOk = AppResources.DisplayAlert_Default_Button_OK;
                    if (!translate)
                    {
                        dialogTitle = AppResources.NoConnection_Dialog_Title_OnlyEnglish;
                        dialogDesc = AppResources.NoConnection_Dialog_Desc_OnlyEnglish;
                        dialogOk = AppResources.DisplayAlert_Default_Button_OK_OnlyEnglish;
                    }
                    await MessageService.ShowTitleImageAlert(
                        dialogTitle,
                        dialogDesc,
                        dialogOk,
                        null,
                        Xamarin.Forms.TextAlignment.Center);
                }

                if (showSnackBar)
                {
                    // The snackbar text is always the localized resource, because translate
                    // affects only the dialog.
                    SnackBarService.ShowSnack(AppResources.NoConnection_SnackBar_Desc, null, null, null, Xamarin.Forms.Color.FromRgb(210, 70, 12), 12, 51, 20, 20, 20, TypeFaceStyleEnum.Bold);
                }
                return false;
            }
        }

        /// <summary>
        /// Logs every exception along with the user's crew id. Argument, task-cancellation and web
        /// exceptions stop right after logging.
        /// </summary>
        protected virtual void ProcessException(Exception ex)
        {
            // A missing User or crew data logs with an empty crew id.
            Log.SaveException(ex, User?.CrewData?.CrewId.ToString() ?? string.Empty);

            if (ex is ArgumentException || ex is System.Threading.Tasks.TaskCanceledException || ex is System.Net.WebException)
            {
                return;
            }

            var message = ex.Message;

            if (ex.InnerException != null)
            {
                var iMessage = ex.InnerException.Message;
            }
        }

        /// <summary>
        /// onlyEnglish picks the English-only generic error text. The styling matches
        /// ShowSnackError and CheckConnection's snackbar.
        /// </summary>
        public void ShowGenericError(bool onlyEnglish = false)
        {
            var message = (onlyEnglish) ? AppResources.SnackBar_Generic_Error_OnlyEnglish : AppResources.SnackBar_Generic_Error;
            SnackBarService.ShowSnack(message, null, null, null, Xamarin.Forms.Color.FromRgb(210, 70, 12), 12, 51, 20, 20, 20, TypeFaceStyleEnum.Bold);
        }

        public void ShowSnackError(string message)
        {
            SnackBarService.ShowSnack(message, null, null, null, Xamarin.Forms.Color.FromRgb(210, 70, 12), 12, 51, 20, 20, 20, TypeFaceStyleEnum.Bold);
        }

        /// <summary>
        /// Same arguments as ShowSnackError except for the color, used for success messages.
        /// </summary>
        public void ShowSnackSuccess(string message)
        {
            SnackBarService.ShowSnack(message, null, null, null, Xamarin.Forms.Color.FromRgb(13, 163, 152), 12, 51, 20, 20, 20, TypeFaceStyleEnum.Bold);
        }

        /// <summary>
        /// Uses the snackbar service's defaults, without the extra arguments the other helpers
        /// pass.
        /// </summary>
        public void ShowSnackInfo(string message)
        {
            SnackBarService.ShowSnack(message);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Registered as the connection-change callback, so it is async void and an exception from
        /// Update is not returned to the caller. It refreshes IsConnected, awaits
        /// BackgroundUpdateManager.Update only when connected, then calls OnConnectionStateChanged
        /// with the new state.
        /// </summary>
        private async void ConnectionChange()
        {
            IsConnected = ConnectionService.IsConnected();

            if (IsConnected)
            {
                await BackgroundUpdateManager.Update();
            }

            OnConnectionStateChanged(IsConnected);
        }

        /// <summary>
        /// Wrapper used by CmdGoNotify that forwards to the virtual DoStartNotifyAsync, so an
        /// override takes effect.
        /// </summary>
        private async Task DoStartNotifyInnerAsync()
        {
            await DoStartNotifyAsync();
        }

        private async Task DoStartStaffInnerAsync()
        {
            await DoStartStaffAsync();
        }

        #endregion

        #endregion
    }
}
