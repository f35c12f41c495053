/*
 * Shows a simulator activity's crew grouped by role with their photos, flags whether the signed-in
 * user is an instructor on it, and opens an external info page. InitializeAsync sets IsInstructor
 * from the crew list and looks up the "SimulatorInfo" external application, which OpenInfoCommand
 * later depends on. CustomPrepare runs the base preparation and builds CrewSimulatorDetails. It
 * then requests photos for every crew id in that collection and writes them back into the grouped
 * view models, keeping IsBusy true meanwhile.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Commands;
using Gardaria.Employee.Notify.MVVM.Extensions;
using Gardaria.Employee.Notify.MVVM.Models.Scheduler.Base;
using Gardaria.Employee.Notify.MVVM.Models.Scheduler.SimActivity;
using Gardaria.Employee.Notify.MVVM.ViewModels.Calendar.Activities.Base;
using Gardaria.Employee.Notify.Resources;
using WelsaLin.CrossCutting;
using WelsaLin.CrossCutting.Helpers;
using WelsaLin.Domain.Calendar.ValueObject.Activities;
using WelsaLin.Domain.Common.Enums.Training;
using WelsaLin.Domain.Permissions.ValueObject;
using WelsaLin.UseCases.Common.Crew;
using WelsaLin.UseCases.Permissions;
using Xamarin.Essentials;

namespace Gardaria.Employee.Notify.MVVM.ViewModels.Calendar.Activities
{
    public class SimulatorActivityViewModel : CalendarActivityViewModel
    {
        #region Declarations

        private readonly GetExternalAppPermissionsApplicationService _getExternalAppPermissions;
        private readonly GetPhotosFromApiOrLocalApplicationService _getCrewPhotos;

        /// <summary>
        /// Stays null unless InitializeAsync finds a "SimulatorInfo" entry with data;
        /// OpenInfoAction treats null as not permitted.
        /// </summary>
        private ExternalApplicationData _externalApp;

        private bool _isInstructor;

        private MvvmCross.ViewModels.MvxObservableCollection<ObservableGroupCollection<string, CrewViewModel>>
            _crewSimulatorDetails;

        #endregion

        public SimulatorActivityViewModel(GetExternalAppPermissionsApplicationService getExternalAppPermissions,
            GetPhotosFromApiOrLocalApplicationService getCrewPhotos)
        {
            _getExternalAppPermissions = getExternalAppPermissions;
            _getCrewPhotos = getCrewPhotos;
        }

        #region Properties

        public bool IsInstructor
        {
            get => _isInstructor;
            set => SetProperty(ref _isInstructor, value);
        }

        public MvvmCross.ViewModels.MvxObservableCollection<ObservableGroupCollection<string, CrewViewModel>>
            CrewSimulatorDetails
        {
            get => _crewSimulatorDetails;
            set => SetProperty(ref _crewSimulatorDetails, value);
        }

        /// <summary>
        /// Hides the base property with a cast, so an activity that is not a SimulatorActivity
        /// throws InvalidCastException on first access.
        /// </summary>
        public new SimulatorActivity Activity => (SimulatorActivity) base.Activity;

        #endregion

        #region Commands

        /// <summary>
        /// Each read creates a new MvxCommand wrapping OpenInfoAction.
        /// </summary>
        public IMvxCommand OpenInfoCommand => new MvxCommand(OpenInfoAction);

        #endregion

        public override async Task InitializeAsync()
        {
            // True only when the user's CrewId matches a crew detail whose Role is exactly
            // "Instructor"; string equality here is ordinal and case-sensitive.
            IsInstructor = Activity.CrewDetails
                .Where(csd => csd.Role == "Instructor")
                .Select(csd => csd.CrewId)
                .Contains(User.CrewData.CrewId);

            var externalAppsData = await _getExternalAppPermissions.ExecuteAsync();
            // The null-conditional chain leaves _externalApp null when the service returns null,
            // when no entry has code "SimulatorInfo", or when the matching entry has no data. If
            // several entries match, the first one wins.
            _externalApp = externalAppsData?.FirstOrDefault(f => f.Code == "SimulatorInfo")?.ExternalApplicationData;
        }
        
        #region Methods

        protected override async Task CustomPrepare()
        {
            await base.CustomPrepare();
            // Must run before GetCrewPhotosAsync, which enumerates CrewSimulatorDetails and would
            // throw on a null collection.
            CrewSimulatorDetails = GetGroupedCrews();
            await GetCrewPhotosAsync();
        }

        private void OpenInfoAction()
        {
            // Without permission data it logs the not-allowed analytics event and shows a generic
            // error instead of opening anything.
            if (_externalApp is null)
            {
                FirebaseAnalyticsService.TrackNotifyNotAllowedEvent("info_simulatoractivity");

                ShowGenericError(false);
                return;
            }

            // The browser open is not awaited, so the success event below is tracked as soon as
            // the open starts.
            Browser.OpenAsync(_externalApp?.WebUrl);
            
            FirebaseAnalyticsService.TrackNotifySuccessEvent("info_simulatoractivity");
        }

        private MvvmCross.ViewModels.MvxObservableCollection<ObservableGroupCollection<string, CrewViewModel>>
            GetGroupedCrews()
        {
            // Same grouping as the ground view: crew view models are keyed by reformatted role
            // text and ordered by that role's position in SimulatorActivity.RoleOrder.
            return Activity.CrewDetails
                .Select(crew => CrewSimViewModel.ToModel(crew))
                .GroupBy(crew =>
                {
                    return crew.Role.WhiteSpaceBeforeCapitalLetters();
                })
                .OrderBy(l => SimulatorActivity.RoleOrder.IndexOf(l.Key.GetValueFromDescription<Role>()))
                .Select(s => new ObservableGroupCollection<string, CrewViewModel>(s))
                .ToMvxObservableCollection();
        }

        #region Download Crew Photo

        private async Task GetCrewPhotosAsync()
        {
            IsBusy = true;

            List<int> requestPhotoList = new List<int>();

            // Flattens all groups into one id list so a single request covers the whole crew.
            CrewSimulatorDetails.ToList()
                .ForEach(x => x.ToList().ForEach(y => { requestPhotoList.Add(y.CrewId); }));

            var response = await _getCrewPhotos.GetPhotosAsync(requestPhotoList);

            if (response.IsSuccess)
            {
                // Each returned photo is compared by CrewId with every member of every group, so
                // all entries for the same crew receive it.
                foreach (var photoCrew in response.Data)
                {
                    foreach (var group in CrewSimulatorDetails)
                    {
                        if (group.Count == 0) return;

                        if (group.Count == 1)
                        {
                            if (group[0].CrewId == photoCrew.CrewId)
                            {
                                group[0].Photo = photoCrew.Photo;
                            }
                        }
                        else
                        {
                            foreach (var pax in group)
                            {
                                if (pax.CrewId == photoCrew.CrewId)
                                {
                                    pax.Photo = photoCrew.Photo;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // On failure no photo is assigned and the user sees the download error snack.
                ShowSnackError(AppResources.Calendar_Crew_Photo_DownloadingError);
            }

            IsBusy = false;
        }

        #endregion

        #endregion
    }
}
