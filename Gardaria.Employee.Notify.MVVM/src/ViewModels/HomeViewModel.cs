/*
 * Drives the home screen by refreshing the employee's crew data, loading notify permissions and
 * preparing application data for the crew. Initialization and pull-to-refresh share
 * LoadCrewInfoAsync, which reports any failure as an error snack instead of throwing. Two commands
 * navigate onward, to the tabs screen or to the staff home view model returned by the resolver
 * service.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Gardaria.Employee.MVVM.ViewModels.Base;
using Gardaria.Employee.Notify.MVVM.IViewModels;
using Gardaria.Employee.Resources;
using Gardaria.Employee.Services.IServices;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.Permissions.ValueObject;

namespace Gardaria.Employee.Notify.MVVM.ViewModels
{
    public class HomeViewModel : BaseNewsViewModel, IHomeViewModel
    {
        #region Attributes

        private readonly ICheckVersionService _checkVersionService;
        private bool _isPermissionsLoaded;
        private bool _externalAppsVisibility;

        #endregion Attributes

        #region Properties
        
        public bool ExternalAppsVisibility
        {
            get => _externalAppsVisibility;
            set => SetProperty(ref _externalAppsVisibility, value);
        }

        public bool IsPermissionsLoaded
        {
            get => _isPermissionsLoaded;
            set => SetProperty(ref _isPermissionsLoaded, value);
        }

        #endregion Properties

        #region Command

        /// <summary>
        /// Each read of these properties builds a new command object around the matching private
        /// method.
        /// </summary>
        public IMvxAsyncCommand CmdStartNotify => new MvxAsyncCommand(StartNotifyAsync);
        public IMvxAsyncCommand CmdStartStaff => new MvxAsyncCommand(StartStaffAsync);

        public IMvxCommand RefreshHomeCommand => new MvxCommand(RefreshAsync);

        #endregion
        #region Constructor

        

        public HomeViewModel()
        {
            _checkVersionService = Mvx.IoCProvider.Resolve<ICheckVersionService>();
        }

        #endregion Constructor

        #region Public Methods

        public override async Task InitializeAsync()
        {
            await base.InitializeAsync();
            // Crew loading starts only after the base initialization has finished.
            await LoadCrewInfoAsync();
        }
        #endregion
        #region Private Methods

        private async Task LoadCrewInfoAsync()
        {
            try
            {
                // The user is fetched again only when the crew data asks for a reload and a
                // connection exists. Otherwise the current User is kept, as it is when the API
                // call fails.
                if (User.CrewData.HasToReloadData && _connectionService.IsConnected())
                {
                    OperationResult<Gardaria.Employee.Entities.DataModel.Users.EmployeeUser> result = await _managementUser.GetFromApiAsync();
                    if (result.IsSuccess) User = result.Data;
                }
                IsPermissionsLoaded = await LoadNotifyPermissionsAsync();
                // Without permissions the application data step is skipped.
                if (!IsPermissionsLoaded)
                {
                    _snackBarService.ShowSnack(AppResources.SnackBar_Generic_Error, snackColor: Xamarin.Forms.Color.FromRgb(210, 70, 12));
                    return;
                }
                // Passes the crew id with a list copy of the loaded permissions.
                await ApplicationDataIfNotExistService.ExecuteAsync(User.CrewData.CrewId, NotifyPermissions.ToList());
            }
            catch (Exception ex)
            {
                // Any exception from the steps above ends here with the same snack, so callers
                // never see it.
                _snackBarService.ShowSnack(AppResources.SnackBar_Generic_Error, snackColor: Xamarin.Forms.Color.FromRgb(210, 70, 12));
            }
        }

        private async void RefreshAsync()
        {
            // LoadCrewInfoAsync catches its own exceptions, so IsRefreshing returns to false after
            // every refresh, even a failed one.
            IsRefreshing = true;
            await LoadCrewInfoAsync();
            IsRefreshing = false;
        }
        private async Task StartNotifyAsync()
        {
            await _navigationService.Navigate<TabsViewModel>();
        }
        private async Task StartStaffAsync()
        {
            await _navigationService.Navigate(_viewModelResolverService.GetStaffHomeViewModel());
        }
        #endregion
    }
}
