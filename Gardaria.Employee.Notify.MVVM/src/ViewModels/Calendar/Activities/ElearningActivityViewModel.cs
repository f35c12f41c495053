/*
 * Backs a calendar entry that groups eLearning activities. Prepare receives the activity list,
 * sets Begin from the first item and End from the last, and exposes the list for binding.
 * InitializeAsync looks up the external app registered under the "ELearning" code.
 * OpenCourseCommand then opens that app's web address, or logs a not-allowed analytics event when
 * no such app was found.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.Notify.MVVM.Extensions;
using Gardaria.Employee.Notify.MVVM.ViewModels.Calendar.Activities.Base;
using WelsaLin.Domain.Calendar.ValueObject.Activities;
using WelsaLin.Domain.Permissions.ValueObject;
using WelsaLin.UseCases.Permissions;
using Xamarin.Essentials;

namespace Gardaria.Employee.Notify.MVVM.ViewModels.Calendar.Activities
{
    /// <summary>
    /// Modelo de vista de una actividad eLearning
    /// </summary>
    public class ElearningActivityViewModel : CalendarActivityViewModel, IMvxViewModel<IList<ElearningActivity>>
    {
        private readonly GetExternalAppPermissionsApplicationService _getExternalAppPermissions;
        private ObservableCollection<ElearningActivity> _activities;
        /// <summary>
        /// Stays null until InitializeAsync finds an "ELearning" entry, and OpenCourse treats null
        /// as having no permission.
        /// </summary>
        private ExternalApplicationData _externalApp;

        public ObservableCollection<ElearningActivity> Activities
        {
            get => _activities;
            set => SetProperty(ref _activities, value);
        }

        public IMvxCommand OpenCourseCommand => new MvxCommand(OpenCourse);

        public ElearningActivityViewModel(GetExternalAppPermissionsApplicationService getExternalAppPermissions)
        {
            _getExternalAppPermissions = getExternalAppPermissions;
        }

        public override async Task InitializeAsync()
        {
            var functionalities = await _getExternalAppPermissions.ExecuteAsync();
            // A null result and a list without an "ELearning" code both leave _externalApp null
            // through the null-conditional chain.
            _externalApp = functionalities?.FirstOrDefault(f => f.Code == "ELearning")?.ExternalApplicationData;
        }

        private void OpenCourse()
        {
            if (_externalApp == null)
            {
              FirebaseAnalyticsService.TrackNotifyNotAllowedEvent("course_elearningactivity");
              return;
            }

            Browser.OpenAsync(_externalApp?.WebUrl);
            FirebaseAnalyticsService.TrackNotifySuccessEvent("course_elearningactivity");
        }

        public void Prepare(IList<ElearningActivity> parameter)
        {
            // Begin comes from the first element and End from the last. The property patterns only
            // require the element to be non-null, so an empty list leaves both unchanged.
            var first = parameter.FirstOrDefault();
            if (first is {BeginActivity: var beginDate}) Begin = first.BeginActivity;

            var last = parameter.LastOrDefault();
            if (last is {EndActivity: var endDate}) End = last.EndActivity;

            // The caller's list must not be null, since FirstOrDefault above is called on it
            // directly.
            Activities = parameter.ToObservableCollection();
        }
    }
}
