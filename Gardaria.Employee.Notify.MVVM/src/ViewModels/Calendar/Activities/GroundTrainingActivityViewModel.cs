/*
 * Shows a ground training activity's crew in groups by role and then fills in each member's photo.
 * After the base preparation, CustomPrepare builds CrewGroundDetails from the activity's crew
 * details and only then requests photos. The photo step reads that grouped collection to gather
 * crew ids and writes each returned photo back onto the crew view models inside it. IsBusy stays
 * true while the request runs.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.Notify.MVVM.Extensions;
using Gardaria.Employee.Notify.MVVM.Models.Scheduler.Base;
using Gardaria.Employee.Notify.MVVM.Models.Scheduler.GroundActivity;
using Gardaria.Employee.Notify.MVVM.ViewModels.Calendar.Activities.Base;
using Gardaria.Employee.Notify.Resources;
using WelsaLin.CrossCutting;
using WelsaLin.CrossCutting.Helpers;
using WelsaLin.Domain.Calendar.ValueObject.Activities;
using WelsaLin.Domain.Common.Enums.Training;
using WelsaLin.UseCases.Common.Crew;

namespace Gardaria.Employee.Notify.MVVM.ViewModels.Calendar.Activities
{
    public class GroundTrainingActivityViewModel : CalendarActivityViewModel
    {
        /// <summary>
        /// Injected through the constructor and used only by GetCrewPhotosAsync to fetch photos for
        /// the crew ids in the groups.
        /// </summary>
        private readonly GetPhotosFromApiOrLocalApplicationService _getCrewPhotos;

        public GroundTrainingActivityViewModel(GetPhotosFromApiOrLocalApplicationService getCrewPhotos)
        {
            _getCrewPhotos = getCrewPhotos;
        }

        private MvvmCross.ViewModels.MvxObservableCollection<ObservableGroupCollection<string, CrewViewModel>>
            _crewGroundDetails;

        public MvvmCross.ViewModels.MvxObservableCollection<ObservableGroupCollection<string, CrewViewModel>>
            CrewGroundDetails
        {
            get => _crewGroundDetails;
            set => SetProperty(ref _crewGroundDetails, value);
        }

        /// <summary>
        /// Hides the base property with a cast, so an activity that is not a GroundActivity throws
        /// InvalidCastException on first access.
        /// </summary>
        public new GroundActivity Activity => (GroundActivity) base.Activity;

        protected override async Task CustomPrepare()
        {
            await base.CustomPrepare();
            // Must run before GetCrewPhotosAsync, which enumerates CrewGroundDetails and would
            // throw on a null collection.
            CrewGroundDetails = GetGroupedGroundCrews();
            await GetCrewPhotosAsync();
        }

        private MvvmCross.ViewModels.MvxObservableCollection<ObservableGroupCollection<string, CrewViewModel>>
            GetGroupedGroundCrews()
        {
            // Converts each crew detail into a view model and groups them by role text as
            // reformatted by WhiteSpaceBeforeCapitalLetters. The groups are then ordered by where
            // the role, parsed back from that text as a Role description, sits in
            // GroundActivity.RoleOrder.
            return Activity.CrewDetails
                .Select(crew => CrewGroundActivityViewModel.ToModel(crew))
                .GroupBy(crew =>
                {
                    return crew.Role.WhiteSpaceBeforeCapitalLetters();
                })
                .OrderBy(l => GroundActivity.RoleOrder.IndexOf(l.Key.GetValueFromDescription<Role>()))
                .Select(s => new ObservableGroupCollection<string, CrewViewModel>(s))
                .ToMvxObservableCollection();
        }

        #region Download Crew Photo

        private async Task GetCrewPhotosAsync()
        {
            IsBusy = true;

            List<int> requestPhotoList = new List<int>();

            // Flattens all groups into one id list so a single request covers the whole crew; a
            // member listed in two groups is sent twice.
            CrewGroundDetails.ToList()
                .ForEach(x => x.ToList().ForEach(y => { requestPhotoList.Add(y.CrewId); }));

            var response = await _getCrewPhotos.GetPhotosAsync(requestPhotoList);

            if (response.IsSuccess)
            {
                // Each returned photo is compared by CrewId with every member of every group, so
                // all entries for the same crew receive it.
                foreach (var photoCrew in response.Data)
                {
                    foreach (var group in CrewGroundDetails)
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
    }
}
