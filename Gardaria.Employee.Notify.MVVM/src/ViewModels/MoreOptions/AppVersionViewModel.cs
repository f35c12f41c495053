/*
 * Shows the running app version and the date of the last update check, and lets the user run a
 * check on demand. InitializeAsync builds the displayed item from VersionTracking and from the
 * date saved in Preferences under "VersionUpdate". DoUpdateAppVersionAsync writes that date on
 * each check before asking the management settings for a newer version. A tap counter kept for the
 * lifetime of the view model reveals a hidden section after five taps, but only outside the pro
 * configuration.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Commands;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.MVVM.ViewModels.Base.New;
using Gardaria.Employee.Notify.MVVM.IViewModels;
using Gardaria.Employee.Notify.MVVM.Models;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services.IServices;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.MVVM.ViewModels.MoreOptions
{
    public class AppVersionViewModel : BaseViewModel, IAppVersionViewModel
    {
        private readonly ICheckVersionService _checkVersionService;
        private readonly IConfigurationService _configurationService;
        private readonly IManagementSettings _managementSettings;
        private string _currentEndPoint;
        private bool _isSecretVisible;
        private VersionAppItem _versionItem;

        /// <summary>
        /// Starts at 1 so the first tap reports four taps left; the shown code only increments it
        /// and never resets it.
        /// </summary>
        private int _countTapped = 1;

        public AppVersionViewModel(
            ICheckVersionService checkVersionService,
            IManagementSettings managementSettings,
            IConfigurationService configurationService)
        {
            _checkVersionService = checkVersionService;
            _configurationService = configurationService;
            _managementSettings = managementSettings;
        }
        public VersionAppItem VersionItem
        {
            get => _versionItem;
            set => SetProperty(ref _versionItem, value);
        }

        public string CurrentEndPoint
        {
            get => _currentEndPoint;
            set => SetProperty(ref _currentEndPoint, value);
        }

        public bool IsSecretVisible
        {
            get => _isSecretVisible;
            set => SetProperty(ref _isSecretVisible, value);
        }

        public IMvxAsyncCommand UpdateVersionCommand => new MvxAsyncCommand(DoUpdateAppVersionAsync);
        public ICommand ItemTappedCommand => new Command(VersionTappedAction);

        /// <summary>
        /// Runs synchronously and returns a completed task. Any exception is handed to
        /// ProcessException, and IsBusy is cleared in finally either way.
        /// </summary>
        public override Task InitializeAsync()
        {
            try
            {
                IsBusy = true;

                var versionItem = new VersionAppItem
                {
                    Version = AppResources.VersionAppName +
                              VersionTracking.CurrentVersion
                };

                // The stored date comes from the last DoUpdateAppVersionAsync call. When no check
                // has been stored yet, the label shows the current time instead.
                var versionUpdate = Preferences.Get("VersionUpdate", string.Empty);
                if (!string.IsNullOrEmpty(versionUpdate))
                {
                    versionItem.UpdatedLabel = AppResources.UpdatedVersionDate + versionUpdate;
                }
                else
                {
                    versionItem.UpdatedLabel = string.Empty;
                    versionItem.UpdatedDate = DateTime.Now;
                    versionItem.UpdatedLabel =
                        $"{AppResources.UpdatedVersionDate}{versionItem.UpdatedDate}";
                }

                VersionItem = versionItem;
                CurrentEndPoint = _configurationService.Config.NotifyEndPoint;
            }
            catch (Exception e)
            {
                ProcessException(e);
            }
            finally
            {
                IsBusy = false;
            }

            return Task.CompletedTask;
        }

        private async Task DoUpdateAppVersionAsync()
        {
            try
            {
                var item = new VersionAppItem
                {
                    Version = AppResources.VersionAppName +
                              VersionTracking.CurrentVersion,
                    UpdatedDate = DateTime.Now
                };
                item.UpdatedLabel =
                    $"{AppResources.UpdatedVersionDate}{item.UpdatedDate}";

                VersionItem = item;
                // The date is saved before the remote check, so a check that then fails still
                // records this attempt, and InitializeAsync shows that date next time.
                Preferences.Set("VersionUpdate", VersionItem.UpdatedDate.ToString());

                var currentVersion = VersionTracking.CurrentVersion;
                // A non-null result means a newer version exists for this platform and version.
                // Its Code goes into the label, and the version service then runs its own check.
                var versionAvailable = await _managementSettings.CheckVersionAsync(Device.RuntimePlatform, currentVersion);
                if (versionAvailable != null)
                {
                    item.UpdatedLabel = "Versión disponible (" + versionAvailable.Code + ")";
                    VersionItem = item;

                    await _checkVersionService.CheckVersionAsync();
                }
                else
                {
                    item.UpdatedLabel = "Ya dispone de la última versión.";
                    VersionItem = item;
                }
            }
            catch (Exception e)
            {
                ProcessException(e);
            }
        }

        private void VersionTappedAction()
        {
            // In the pro configuration taps do nothing and the counter does not advance.
            if (_configurationService.IsPro()) return;

            // Trace: taps 1 to 4 show 4, 3, 2 and 1 taps remaining and raise the counter to 5. The
            // fifth tap and every later one only set IsSecretVisible.
            if (_countTapped >= 5)
            {
                IsSecretVisible = true;
                return;
            }
            
            ToastService.ShortAlert($"Tap {5 - _countTapped} times more to reveal the secret");
            
            _countTapped++;
        }
    }
}
