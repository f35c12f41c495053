/*
 * Presents one flight activity from the crew calendar, with its flight legs, the deferreds grouped
 * by flight date, and commands for navigation, info dialogs, refreshing and sending a
 * call-me-please handover. Prepare is the central step: navigation, push-driven start-up and
 * RefreshActivity all call it to rebuild Deferreds and Flights and to store the parameters in
 * _flightEventParameters. Later commands read cabin services, registration data, functionalities
 * and deferreds from those stored parameters. A silent push updates the CTOT, TSAT and TOBT slot
 * times of the matching flight model in place. InitializeAsync and Prepare both set ShowDeferreds,
 * so whichever runs last decides its value.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Gardaria.Employee.MVVM;
using Gardaria.Employee.Notify.MVVM.Extensions;
using Gardaria.Employee.Notify.MVVM.Models.Calendar;
using Gardaria.Employee.Notify.MVVM.ViewModels.Calendar.Activities.Base;
using Gardaria.Employee.Notify.MVVM.ViewModels.Calendar.Activities.Flight;
using Xamarin.Essentials;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelsaLin.CrossCutting;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.Calendar.ValueObject.Activities;
using WelsaLin.Domain.Calendar.ValueObject.CabinServices;
using WelsaLin.Domain.Calendar.ValueObject.Deferreds;
using WelsaLin.Domain.Calendar.ValueObject.RegistrationData;
using WelsaLin.Domain.Calendar.ValueObject.Settings;
using WelsaLin.Domain.Handover.Enum;
using Category = WelsaLin.Domain.Handover.Enum.Category;
using WelsaLin.Domain.Permissions.ValueObject;
using WelsaLin.UseCases.Calendar;
using WelsaLin.UseCases.Handover;
using WelsaLin.UseCases.Permissions;
using Gardaria.Employee.MVVM.Models.SilentPush;
using System.Globalization;
using WelsaLin.Domain.Handover.ValueObject;
using Gardaria.Employee.Services.IServices;
using MvvmCross.Navigation;
using ReaSilentPush = Gardaria.Employee.MVVM.Models.SilentPush.ReaSilentPush;
using Gardaria.Employee.Notify.MVVM.Models.Calendar.FlightActivity;

namespace Gardaria.Employee.Notify.MVVM.ViewModels.Calendar.Activities
{
    public class FlightActivityViewModel : CalendarActivityViewModel, IMvxViewModel<FlightEventParameters>, ISilentPushListener<ReaSilentPush>
    {
        private readonly GetViewPermissionsApplicationService _viewPermissions;
        private readonly GetCalendarFromApiAndSaveInLocalApplicationService _getCalendarApi;
        private readonly IMessagingCenterService _messaging;
        private readonly SendHandoverWithCategory _sendHandoverWithCategory;
        private readonly GetTasksByFilter _getTasksByFilter;

        /// <summary>
        /// Holds the parameters from the most recent Prepare call and stays null until then; the
        /// deferred navigation, both info dialogs and RefreshActivity read it.
        /// </summary>
        private FlightEventParameters _flightEventParameters;

        public FlightActivityViewModel(GetViewPermissionsApplicationService viewPermissions,
            GetCalendarFromApiAndSaveInLocalApplicationService getCalendarApi,
            IMessagingCenterService messaging,
            SendHandoverWithCategory sendHandoverWithCategory,
            GetTasksByFilter getTasksByFilter)
        {
            _viewPermissions = viewPermissions;
            _getCalendarApi = getCalendarApi;
            _messaging = messaging;
            _sendHandoverWithCategory = sendHandoverWithCategory;
            _getTasksByFilter = getTasksByFilter;
        }

        private MvxObservableCollection<ObservableGroupCollection<string, Deferred>> _deferreds;
        private MvxObservableCollection<ActivityFlightModel> _flights;
        private bool _showCallMePlease;

        public MvxObservableCollection<ActivityFlightModel> Flights
        {
            get => _flights;
            set => SetProperty(ref _flights, value);
        }

        /// <summary>
        /// Each expression-bodied command property builds a new command instance every time it is
        /// read.
        /// </summary>
        public IMvxCommand<ActivityFlightModel> NavigateToCrewsCommand => new MvxCommand<ActivityFlightModel>(NavigateToCrews);

        public IMvxCommand<Deferred> NavigateToDeferredCommand => new MvxCommand<Deferred>(NavigateToDeferred);

        public IMvxAsyncCommand RefreshActivityCommand => new MvxAsyncCommand(RefreshActivity);

        public IMvxCommand RememberServiceFlowCommand => new MvxCommand(RememberServiceFlow);

        public IMvxCommand<ActivityFlightModel> ShowsSpecialRegistrationDialogCommand
            => new MvxCommand<ActivityFlightModel>(ShowSpecialRegistrationDataDialog);

        public IMvxAsyncCommand CallMePleaseCommand => new MvxAsyncCommand(CallMePleaseAsync);

        /// <summary>
        /// Hides the base property with a typed view; the cast throws if the base activity is not a
        /// FlightActivity.
        /// </summary>
        public new FlightActivity Activity => (FlightActivity)base.Activity;

        public bool ShowDeferreds { get; private set; }

        public bool ShowCallMePlease
        {
            get => _showCallMePlease;
            set => SetProperty(ref _showCallMePlease, value);
        }

        /// <summary>
        /// False when Begin falls on today's or tomorrow's UTC date and true otherwise; for
        /// example, an activity beginning three days from now shows the panel, one beginning
        /// tomorrow does not.
        /// </summary>
        public bool ShowInformationPanel => !(Begin.Date == DateTime.UtcNow.Date || Begin.Date == DateTime.UtcNow.Date.AddDays(1));

        public MvxObservableCollection<ObservableGroupCollection<string, Deferred>> Deferreds
        {
            get => _deferreds;
            set => SetProperty(ref _deferreds, value);
        }

        public override async Task InitializeAsync()
        {
            // Both flags are checked against the same materialized list, so the permissions
            // service is called only once.
            var userPermissions = (await _viewPermissions.ExecuteAsync()).ToList();

            ShowDeferreds = userPermissions.Any(p => p.Code == "Deferreds");
            ShowCallMePlease = userPermissions.Any(p => p.Code == "CallMePlease");
        }

        private void InitializeNavigationByPush()
        {
            // Reads the static last push and returns when there is none; the rest of the method
            // also reads the push data through static members of ReaSilentPush.
            var silentPush = ReaSilentPush.LastSilentPush;
            
            if (silentPush == null)
            {
                return;
            }

            // Collects the non-null aircraft registrations of every leg, so only deferreds for
            // aircraft flown in this activity are passed to Prepare.
            var aircrafts = ReaSilentPush.Activity.FlightDetails.Select(f => f.Aircraft?.AircraftRegistrationId).Where(aircraft => aircraft != null);

            Prepare(
                new FlightEventParameters
                {
                    Activity = ReaSilentPush.Activity,
                    Deferreds = ReaSilentPush.Calendar.Deferreds.Where(d => aircrafts.Contains(d.AircraftRegistration)).ToList(),
                    Functionalities = ReaSilentPush.Permissions.ToList(),
                    CabinServices = ReaSilentPush.Calendar.CabinServices,
                    RegistrationsData = ReaSilentPush.Calendar.RegistrationsData
                });

            // Prepare must run first because the push is matched against the Flights collection
            // that it builds.
            OnSilentPushRecived(silentPush);
        }

        public void Init(string id)
        {
            // The id is only checked for being present; its value is not used to select the
            // activity.
            if (string.IsNullOrEmpty(id))
                return;

            InitializeNavigationByPush();
        }

        public void Prepare(FlightEventParameters parameter)
        {
            // Has to come before the deferred date filter, which reads Activity.BeginActivity and
            // EndActivity through the base activity that this call sets.
            base.Prepare(parameter.Activity);

            _flightEventParameters = parameter;

            var allFlights = parameter.Activity.FlightDetails;

            // Takes the date of every flight info of every deferred, keeps dates from the
            // activity's first day to its last inclusive, then sorts and removes duplicates. For
            // an activity over days D and D+1 with flight info dates D-1, D, D and D+1, this gives
            // the two dates D and D+1.
            var deferredDates = parameter.Deferreds
                .SelectMany(d => d.FlightInfos, (Deferred, flightInfo) => flightInfo.FlightDate.Date)
                .Where(d => d.Date >= Activity.BeginActivity.Date && d.Date <= Activity.EndActivity.Date)
                .OrderBy(d => d)
                .Distinct();

            // One group per date, headed with the date as day and two-digit month. Each group
            // holds every deferred with any flight info on that date, so a deferred flown on two
            // dates appears in both groups.
            Deferreds = deferredDates.Select(date => new ObservableGroupCollection<string, Deferred>(string.Format(Gardaria.Employee.Notify.Resources.AppResources.Calendar_Deferred_General_Header_Flights_Literal, date.ToString("d/MM")),
                parameter.Deferreds.Where(d => d.FlightInfos.Any(fi => fi.FlightDate.Date == date)))).ToMvxObservableCollection();

            Flights = allFlights.ToModel(parameter.RegistrationsData).ToMvxObservableCollection();

            ShowDeferreds = parameter.HasDeferredPermissions;

            // Each new flight model gets the REA visibility flag from the parameters, and its cron
            // is started if the model needs one.
            Flights.ForEach(f =>
            {
                f.CanShowREA = parameter.HaseREAPermissions;
                f.StartCronIfNeeded();
            });
        }

        public IMvxCommand ShowsPhDialogCommand => new MvxCommand(() => MessageService.SphDialog());

        public IMvxCommand ShowTypeTimeDialogCommand => new MvxCommand<ActivityFlightModel>(ShowTypeTimeDialog);

        private void NavigateToCrews(ActivityFlightModel model)
        {
            // The crew list is passed as a lazy projection of the flight's crew details.
            NavigationService.Navigate<FlightActivityCrewsViewModel, ActivityAbsentCrewModel>(new ActivityAbsentCrewModel
            {
                Activity = Activity,
                CurrentFlight = model.Entity,
                IsUserCaptain = User.CrewData.IsCapitain,
                Crews = model.Entity.CrewDetails.Select(AbsentCrewModel.Map)
            });
        }

        private void NavigateToDeferred(Deferred entity)
        {
            // The functionalities come from the last Prepare call, so this command depends on
            // Prepare having run.
            NavigationService.Navigate<DeferredHilsViewModel, DeferredEventParameter>(new DeferredEventParameter
            {
                Deferred = entity,
                Functionalities = _flightEventParameters.Functionalities
            });
        }

        private async Task RefreshActivity()
        {
            // Runs only with a connection and when no other busy operation is active, which
            // prevents overlapping refreshes.
            if (await CheckConnection(showSnackBar: true) && !IsBusy)
            {
                IsBusy = true;

                var calendarResult =
                    await _getCalendarApi.ExecuteAsync(Activity.BeginActivity, Activity.BeginActivity);

                if (calendarResult.IsSuccess == false)
                {
                    ShowGenericError();

                    FirebaseAnalyticsService.TrackNotifyErrorEvent("export_schedule", calendarResult.Errors);

                    // IsRefreshing is reset here and also after a successful refresh.
                    IsRefreshing = false;
                    IsBusy = false;
                }
                else
                {
                    // Looks for the returned day whose date matches the activity's start date.
                    var currentDay = calendarResult.Data.Days.FirstOrDefault(day => day.Day.Date == Activity.BeginActivity.Date);

                    // Only activities whose exact runtime type is FlightActivity are kept, so
                    // subclasses are skipped. The match is made on the first flight leg. If the
                    // day or the activity is missing, a generic error is shown instead.
                    var currentActivity = (currentDay?.Activities.Where(activity => activity.GetType() == typeof(FlightActivity)).ToList())?.Cast<FlightActivity>()?.FirstOrDefault(IsSameFlightActivity);

                    if (currentActivity == null)
                    {
                        ShowGenericError();
                        IsRefreshing = false;
                        IsBusy = false;
                        return;
                    }

                    // The deferreds and functionalities are carried over from the previous
                    // parameters, while cabin services and registration data come from the fresh
                    // calendar.
                    Prepare(new FlightEventParameters
                    {
                        Activity = currentActivity,
                        Deferreds = _flightEventParameters.Deferreds,
                        Functionalities = _flightEventParameters.Functionalities,
                        CabinServices = calendarResult.Data.CabinServices,
                        RegistrationsData = calendarResult.Data.RegistrationsData
                    });

                    FirebaseAnalyticsService.TrackNotifySuccessEvent("refresh_flight");

                    // Passes the fetched days to other subscribers through the messaging service
                    // under the ScheduleDaysRefresh key.
                    _messaging.Send("ScheduleDaysRefresh", "ScheduleDaysRefresh", calendarResult.Data.Days);

                    IsRefreshing = false;
                    IsBusy = false;
                }
            }
        }

        public void OnSilentPushRecived(ReaSilentPush reaPush)
        {
            // A flight matches only when its number, the calendar date of its operation date and
            // its departure all agree with the push; if none matches, nothing changes.
            var flightWithChanges = Flights.FirstOrDefault(f =>
               f.Entity.FlightNumber == reaPush.FlightNumber &&
               f.Entity.OperationDate.Date == reaPush.OperationDate.Date &&
               f.Entity.Departure == reaPush.Departure);

            if (flightWithChanges == null)
            {
                return;
            }

            // The REA flag is copied on every push, whether or not the slot times changed.
            flightWithChanges.ReaRequested = reaPush.ReaIsActive;

            // Each slot time is converted with the airport offset of the flight. The value and its
            // IsNew flag are set only when the converted time differs, and this method never
            // clears those flags.
            var newCtot = CalendarSettings.ToSettingsDateTime(reaPush.Ctot, flightWithChanges.Entity.TrafficControlTime.AirportOffSet);
            if (flightWithChanges.CTOT != newCtot)
            {
                flightWithChanges.CTOT = newCtot;
                flightWithChanges.IsNewCtot = true;
            }

            var newTsat = CalendarSettings.ToSettingsDateTime(reaPush.Tsat, flightWithChanges.Entity.TrafficControlTime.AirportOffSet);
            if (flightWithChanges.TSAT != newTsat)
            {
                flightWithChanges.TSAT = newTsat;
                flightWithChanges.IsNewTsat = true;
            }

            var newTobt = CalendarSettings.ToSettingsDateTime(reaPush.Tobt, flightWithChanges.Entity.TrafficControlTime.AirportOffSet);
            if (flightWithChanges.TOBT != newTobt)
            {
                flightWithChanges.TOBT = newTobt;
                flightWithChanges.IsNewTobt = true;
            }
        }


        private void RememberServiceFlow()
        {
            // Reads the backing field directly, so Flights must already have been set by Prepare.
            var firstFlight = _flights.FirstOrDefault();

            // Returns unless the first flight's scheduled departure falls on the local date of
            // today and the user is not technical crew; having no flights or no departure time
            // also returns.
            if ((firstFlight?.Entity.ScheduledTimeOfDeparture?.Date ?? null) != DateTime.Today || User.CrewData.IsTechnical)
            {
                return;
            }

            ShowSnackInfo(Gardaria.Employee.Notify.Resources.AppResources.Calendar_Activity_Flight_Page_Remember_ServiceFlow);
        }

        private void ShowTypeTimeDialog(ActivityFlightModel flightContext)
        {
            // Picks the first cabin service whose type equals the flight's service type and passes
            // null to the dialog when none matches.
            var service = _flightEventParameters.CabinServices.FirstOrDefault(service => service.Type == flightContext.Entity.ServiceType);
            MessageService.ShowHtmlDialog(service?.Description);
        }

        private void ShowSpecialRegistrationDataDialog(ActivityFlightModel model)
        {
            // Registrations are compared case-insensitively under the invariant culture; the
            // dialog receives null if there is no match.
            var registration = _flightEventParameters.RegistrationsData.FirstOrDefault(rd => string.Equals(rd.Registration, model.Entity.Aircraft.AircraftRegistrationId, StringComparison.InvariantCultureIgnoreCase));
            MessageService.ShowHtmlDialog(registration?.Information);
        }

        private async Task CallMePleaseAsync()
        {
            // The request event is tracked before any check, so it is also recorded for attempts
            // that are later rejected.
            FirebaseAnalyticsService.TrackNotifySuccessEvent("callmeplease_request");
            IsBusy = true;

            var now = DateTime.UtcNow;
            // The request window opens 90 minutes before the UTC start; an activity starting at
            // 10:00 UTC opens at 08:30 UTC.
            var availableFrom = Activity.UtcBeginActivity.Subtract(TimeSpan.FromMinutes(90));

            var diffMinutesAfterLanding = Activity.FlightDetails.LastOrDefault()?.LastTimeOfArrival;

            // Closes the window after the last leg's LastTimeOfArrival. If that value is missing,
            // only the opening bound applies.
            if (now < availableFrom || (diffMinutesAfterLanding.HasValue && now > diffMinutesAfterLanding.Value))
            {
                FirebaseAnalyticsService.TrackNotifyErrorEvent("callmeplease_not_allowed", Gardaria.Employee.Notify.Resources.AppResources.Calendar_Activity_Flight_Page_CallMePlease_NotAvailable);
                IsBusy = false;
                ShowSnackError(Gardaria.Employee.Notify.Resources.AppResources.Calendar_Activity_Flight_Page_CallMePlease_NotAvailable);
                return;
            }

            FirebaseAnalyticsService.TrackNotifySuccessEvent("callmeplease_allowed");

            // Any handover task for this crew member that is still pending, in progress, assigned
            // or waiting for confirmation counts as an existing request.
            var statusFilters = new List<Status> { Status.Pending, Status.InProgress, Status.Assigned, Status.WaitingConfirmation};
            var exisingTasksResult = await _getTasksByFilter.ExecuteAsync(User.CrewData.CrewId.Yield(), statusFilters,
                Category.Handover.Yield(), null, null, diffMinutesAfterLanding);

            if (!exisingTasksResult.IsSuccess)
            {
                FirebaseAnalyticsService.TrackNotifyErrorEvent("callmeplease_request_failed", exisingTasksResult.Errors);
                IsBusy = false;
                ShowSnackError(Gardaria.Employee.Notify.Resources.AppResources.Calendar_Activity_Flight_Page_CallMePlease_Fail);
                return;
            }
            

            // An existing task blocks a new request, so the handover is sent at most once while an
            // earlier one is still open.
            if (exisingTasksResult.Data.HasItems())
            {
                FirebaseAnalyticsService.TrackNotifyErrorEvent("callmeplease_request_duplicated", Gardaria.Employee.Notify.Resources.AppResources.Calendar_Activity_Flight_Page_CallMePlease_Duplicate);
                IsBusy = false;
                ShowSnackError(Gardaria.Employee.Notify.Resources.AppResources.Calendar_Activity_Flight_Page_CallMePlease_Duplicate);
                return;
            }

            // Every early return above resets IsBusy before showing its message, and the success
            // path does the same at the end.
            var handover = Activity.ToHandover(User);

            var result = await _sendHandoverWithCategory.ExecuteAsync(handover, Category.Handover);

            if (!result.IsSuccess)
            {
                FirebaseAnalyticsService.TrackNotifyErrorEvent("callmeplease_request_failed", result.Errors);
                IsBusy = false;
                ShowSnackError(Gardaria.Employee.Notify.Resources.AppResources.Calendar_Activity_Flight_Page_CallMePlease_Fail);
                return;
            }

            FirebaseAnalyticsService.TrackNotifySuccessEvent("callmeplease_request_success");
            IsBusy = false;
            ShowSnackSuccess(Gardaria.Employee.Notify.Resources.AppResources.Calendar_Activity_Flight_Page_CallMePlease_Success);
        }

        private bool IsSameFlightActivity(FlightActivity activity)
        {
            // Compares only the first flight leg of each activity using the leg type's Equals; if
            // the candidate has no flight details or no first leg, the result is false.
            return activity.FlightDetails?.FirstOrDefault()?.Equals(Activity.FlightDetails?.FirstOrDefault()) ?? false;
        }
    }
}
