/*
 * Drives a crew member's schedule screen. It loads a calendar for the current and next month from
 * the API when a connection exists, falls back to the locally saved copy otherwise, and maps the
 * calendar days into the bindable Days collection. InitializeAsync reads permissions and the
 * time-zone configuration, resets the messaging-center subscriptions, and then loads the calendar
 * and the medical leave in parallel. The loaded calendar is kept in _calendar and shared by the
 * month-change, activity-navigation, silent-push and day-refresh handlers, which also change it in
 * place. Other commands export to the device calendar, open a PDF date-range dialog, sign a
 * check-in, and send a positional-flight cancellation request after checking for a duplicate.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using Gardaria.Employee.MVVM;
using Gardaria.Employee.MVVM.Models.SilentPush;
using Gardaria.Employee.MVVM.ViewModels.Base;
using Gardaria.Employee.Notify.MVVM.Extensions;
using Gardaria.Employee.Notify.MVVM.IViewModels.Calendar;
using Gardaria.Employee.Notify.MVVM.Mappers.Calendar;
using Gardaria.Employee.Notify.MVVM.Models.Calendar;
using Gardaria.Employee.Notify.MVVM.Models.Common;
using Gardaria.Employee.Notify.MVVM.ViewModels.Calendar.Activities;
using Gardaria.Employee.Notify.MVVM.ViewModels.Calendar.CheckInDelay;
using Gardaria.Employee.Notify.MVVM.ViewModels.MedicalManagement;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Notify.BL.IManagement;
using Gardaria.Employee.Notify.MVVM.Extensions;
using Gardaria.Employee.Notify.MVVM.ViewModels.Calendar.Activities;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Resources;
using AppResources = Gardaria.Employee.Notify.Resources.AppResources;
using Gardaria.Employee.Services;
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.Services.Models;
using Gardaria.Employee.Services.Validation;
using WelsaLin.CrossCutting;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.Calendar.ValueObject.Activities;
using WelsaLin.Domain.Calendar.ValueObject.Base;
using WelsaLin.Domain.Calendar.ValueObject.Deferreds;
using WelsaLin.Domain.Calendar.ValueObject.Settings;
using WelsaLin.Domain.Common.ValueObject;
using WelsaLin.Domain.Flights.ValueObject.Base;
using WelsaLin.Domain.Handover.Enum;
using Category = WelsaLin.Domain.Handover.Enum.Category;
using WelsaLin.Domain.Handover.ValueObject;
using WelsaLin.Domain.MedicalManagement.ValueObject;
using WelsaLin.Domain.Permissions.ValueObject;
using WelsaLin.Domain.UserConfiguration.ValueObject;
using WelsaLin.UseCases.Calendar;
using WelsaLin.UseCases.Handover;
using WelsaLin.UseCases.Common.Ranks;
using WelsaLin.UseCases.MedicalManagement;
using WelsaLin.UseCases.Permissions;
using WelsaLin.UseCases.UserConfiguration;
using Xamarin.Forms;
using ChainResult =
    WelsaLin.CrossCutting.ComponentModel.OperationResult<WelsaLin.Domain.Calendar.ValueObject.Base.Calendar>;
using ChainRankType =
        WelsaLin.CrossCutting.ComponentModel.OperationResult<WelsaLin.Domain.Common.ValueObject.RankTypes>;

namespace Gardaria.Employee.Notify.MVVM.ViewModels.Calendar
{
    /// <summary>
    /// Besides serving the screen's bindings, the class listens for ReaSilentPush messages through
    /// OnSilentPushRecived, which updates flight traffic-control times inside the loaded calendar.
    /// </summary>
    public class CalendarViewModel : BaseDropDownViewModel, ICalendarViewModel, ISilentPushListener<ReaSilentPush>
    {
        // Use Cases
        private readonly IMessagingCenterService _messagingCenterService;
        private readonly IShareNativeCalendarService _exportToNativeService;
        private readonly GetViewPermissionsApplicationService _getViewPermissions;
        /// <summary>
        /// Used only when CheckConnection reports a connection. It fetches a date range and, as its
        /// name says, stores the result locally for later offline loads.
        /// </summary>
        private readonly GetCalendarFromApiAndSaveInLocalApplicationService _getCalendarApi;
        /// <summary>
        /// Fallback source read when there was no connection or the API call did not succeed.
        /// </summary>
        private readonly GetCalendarFromLocalApplicationService _getCalendarLocal;
        /// <summary>
        /// Saves _calendar after in-memory edits made by DaysRefreshed and OnSilentPushRecived, so
        /// later local loads see those edits.
        /// </summary>
        private readonly UpdateLocalCalendarApplicationService _updateCalendarLocal;
        private readonly GetMedicalConfigurationApplicationService _getMedicalConfiguration;
        private readonly SendHandoverWithCategory _sendHandoverWithCategory;
        private readonly GetTasksByFilter _getTasksByFilter;
        private readonly GetOrCreateConfigurationService _getOrCreateConfigurationService;
        private readonly IManagementSignature _managementSignature;
        private readonly IBottomSheetDialogService _bottomSheetDialogService;
        
        /// <summary>
        /// Null until LoadCalendarAsync gets a successful, non-empty result, and replaced on each
        /// later successful load. DaysRefreshed and OnSilentPushRecived edit this same instance
        /// rather than a copy.
        /// </summary>
        private WelsaLin.Domain.Calendar.ValueObject.Base.Calendar _calendar;
        /// <summary>
        /// Filled in InitializeAsync, then used for the check-in permission test and passed on to
        /// the flight detail page.
        /// </summary>
        private IEnumerable<Functionality> _viewFunctionalities;
        private readonly GetRankTypesFromLocalApplicationService _getRankTypesFromLocalApplicationService;
        private readonly GetRankTypesFromApiAndSaveLocalApplicationService _getRankTypesFromApiAndSaveLocalApplicationService;

        /// <summary>
        /// Set only by RankTypeBases when a "RanksRefreshed" message arrives.
        /// </summary>
        private bool _hasErrors;
        private bool _showSignature;
        private ObservableCollection<CalendarItem> _days;
        private string _scheduledHours;
        /// <summary>
        /// Stays at default(DateTime) until the view first calls OnMonthChangeCommand. Before that,
        /// LoadCalendarAsync finds no matching month and uses the first scheduled-hours entry.
        /// </summary>
        private DateTime _currentMonth;
        /// <summary>
        /// Local-time copy of the calendar's LastUpdateUtc, set on every load and remap.
        /// </summary>
        private DateTime? _lastUpdate;

        /// <summary>
        /// Each command getter builds a new command object on every access, each wrapping one of
        /// the private handlers below.
        /// </summary>
        public IMvxAsyncCommand ExportCalendarCommand => new MvxAsyncCommand(ExportCalendarAsync);
        
        public IMvxAsyncCommand RefreshCalendarCommand => new MvxAsyncCommand(DoRefreshActionAsync);

        public IMvxCommand ExportCalendarToPdfCommand => new MvxCommand(ExportCalendarToPdf);
        
        /// <summary>
        /// Receives the month the view is now showing and updates the scheduled hours for it.
        /// </summary>
        public IMvxCommand<DateTime> OnMonthChangeCommand => new MvxCommand<DateTime>(OnMonthChange);
        
        public IMvxAsyncCommand SignCommand => new MvxAsyncCommand(SignAsync);
        
        public IMvxCommand<CalendarActivity> SelectedActivityCommand => new MvxCommand<CalendarActivity>(NavigateToActivity);

        public IMvxCommand<CalendarItem> SelectedDayMemosCommand => new MvxCommand<CalendarItem>(NavigateToDayMemos);

        public IMvxCommand NavigateToReportCheckInDelayCommand =>
            new MvxCommand(NavigateToReportCheckInDelay);
        
        public IMvxCommand NavigateToCalendarSettingsCommand =>
            new MvxCommand(NavigateToCalendarSettings);
        
        public IMvxCommand NavigateToMedicalLeavesCommand =>
            new MvxCommand(NavigateToMedicalLeaves);
        
        /// <summary>
        /// Receives the positional flight the user wants to cancel, then asks for confirmation
        /// before sending anything.
        /// </summary>
        public IMvxCommand<CalendarFlight> PositionalFlightCancellationRequestCommand =>
            new MvxCommand<CalendarFlight>(PositionalFlightCancellationRequest);
        
        /// <summary>
        /// MapCalendarItems replaces the whole collection, so the setter's change notification is
        /// what refreshes the view.
        /// </summary>
        public ObservableCollection<CalendarItem> Days
        {
            get => _days;
            set
            {
                _days = value;
                RaisePropertyChanged(() => Days);
            }
        }

        /// <summary>
        /// Both month-limit flags start as false in the constructor.
        /// </summary>
        private bool _isMinMonth;
        private bool _isMaxMonth;
        private bool _signatureEnabled;

        /// <summary>
        /// Text shown with the busy indicator. It is set before calendar loads and before native
        /// exports.
        /// </summary>
        private string _isBusyText;

        public string IsBusyText
        {
            get => _isBusyText;
            set
            {
                _isBusyText = value;
                RaisePropertyChanged(() => IsBusyText);
            }
        }

        /// <summary>
        /// True only when the permission list holds the Checkin functionality code. Set in
        /// InitializeAsync.
        /// </summary>
        public bool ShowSignature
        {
            get => _showSignature;
            set
            {
                _showSignature = value;
                RaisePropertyChanged(() => ShowSignature);
            }
        }

        public DateTime CurrentMonth
        {
            get => _currentMonth;
            set
            {
                _currentMonth = value;
                RaisePropertyChanged(() => CurrentMonth);
            }
        }

        public bool HasErrors
        {
            get => _hasErrors;
            set
            {
                _hasErrors = value;
                RaisePropertyChanged(() => HasErrors);
            }
        }

        /// <summary>
        /// Raises change notification so the "last updated" label follows each load or remap.
        /// </summary>
        public DateTime? LastUpdate
        {
            get => _lastUpdate;
            set
            {
                _lastUpdate = value;
                RaisePropertyChanged(()=>LastUpdate);
            }
        }
        
        /// <summary>
        /// Holds the formatted scheduled-hours string for the visible month.
        /// </summary>
        public string ScheduledHours
        {
            get => _scheduledHours;
            set
            {
                _scheduledHours = value;
                RaisePropertyChanged(() => ScheduledHours);
            }
        }
        
        public bool IsMaxMonth
        {
            get => _isMaxMonth;
            set
            {
                _isMaxMonth = value;
                RaisePropertyChanged(() => IsMaxMonth);
            }
        }
        
        public bool IsMinMonth
        {
            get => _isMinMonth;
            set
            {
                _isMinMonth = value;
                RaisePropertyChanged(() => IsMinMonth);
            }
        }

        public bool SignatureEnabled
        {
            get => _signatureEnabled;
            set
            {
                _signatureEnabled = value;
                RaisePropertyChanged(()=>SignatureEnabled);
            }
        }
        
        private MedicalLeave _activeMedicalLeave;

        /// <summary>
        /// Last medical leave returned by LoadMedicalLeave. It keeps its value when a later load
        /// fails.
        /// </summary>
        public MedicalLeave ActiveMedicalLeave
        {
            get => _activeMedicalLeave;
            set
            {
                _activeMedicalLeave = value;
                RaisePropertyChanged(() => ActiveMedicalLeave);
            }
        }

        private TimeSpan _minPdfDays = TimeSpan.FromDays(0); // Minimum days required to generate the Pdf
        private TimeSpan _maxPdfDays = TimeSpan.FromDays(31); // Maximum days required to generate the Pdf
        /// <summary>
        /// Shared error color for most snackbars in this class. Some error snacks build the same
        /// RGB value inline.
        /// </summary>
        private readonly Xamarin.Forms.Color _snackBarColor;

        /// <summary>
        /// Only stores the dependencies. Loading, subscriptions and permission checks wait until
        /// InitializeAsync.
        /// </summary>
        public CalendarViewModel(IShareNativeCalendarService shareNativeCalendarService,
            IManagementSignature managementSignature, IBottomSheetDialogService bottomSheetDialogService,
            GetViewPermissionsApplicationService getViewPermissions,
            IMessagingCenterService messagingCenterService, 
            GetCalendarFromApiAndSaveInLocalApplicationService getCalendar,
            GetCalendarFromLocalApplicationService getCalendarLocal,
            GetRankTypesFromLocalApplicationService getRankTypesFromLocalApplicationService,
            GetRankTypesFromApiAndSaveLocalApplicationService getRankTypesFromApiAndSaveLocalApplicationService,
            UpdateLocalCalendarApplicationService updateCalendarLocal,
            GetMedicalConfigurationApplicationService getMedicalConfiguration,
            GetOrCreateConfigurationService getOrCreateConfigurationService,
            SendHandoverWithCategory sendHandoverWithCategory,
            GetTasksByFilter getTasksByFilter)
        {
            _getCalendarApi = getCalendar;
            _getCalendarLocal = getCalendarLocal;
            _exportToNativeService = shareNativeCalendarService;
            _getViewPermissions = getViewPermissions;
            _managementSignature = managementSignature;
            _bottomSheetDialogService = bottomSheetDialogService;
            _updateCalendarLocal = updateCalendarLocal;
            _isMinMonth = false;
            _isMaxMonth = false;

            _snackBarColor = Color.FromRgb(210, 70, 12);
            _messagingCenterService = messagingCenterService;
            _getRankTypesFromLocalApplicationService = getRankTypesFromLocalApplicationService;
            _getRankTypesFromApiAndSaveLocalApplicationService = getRankTypesFromApiAndSaveLocalApplicationService;
            _getMedicalConfiguration = getMedicalConfiguration;
            _getOrCreateConfigurationService = getOrCreateConfigurationService;
            _sendHandoverWithCategory = sendHandoverWithCategory;
            _getTasksByFilter = getTasksByFilter;
        }

        /// <summary>
        /// Runs once when the screen starts. It does not check the connection itself, because
        /// LoadCalendarAsync falls back to local data when offline.
        /// </summary>
        public override async Task InitializeAsync()
        {
            // Sets the base time-zone variation before any calendar mapping runs, so mapped days
            // use the crew member's base.
            CalendarSettings.BaseTimeZoneVariation = User.CrewData.BaseTimeZoneVariation;
            
            _viewFunctionalities = await _getViewPermissions.ExecuteAsync();
            ShowSignature =
                _viewFunctionalities.Any(f =>
                    f.Code == nameof(WelsaLin.Domain.Permissions.Enum.APIItemId.Checkin));

            // If the configuration call fails, CalendarSettings.TimeZone keeps whatever value it
            // had before.
            var optConfig = await _getOrCreateConfigurationService.ExecuteAsync(default);
            if (optConfig.IsSuccess)
                CalendarSettings.TimeZone = optConfig.Data.GetValue<CalendarTimeZone>();
                
            // Unsubscribing first keeps a repeated InitializeAsync from registering the same
            // handlers twice.
            Unsubscribe();
            Subscribe();
            
            // The calendar load and the medical leave load don't depend on each other, so they run
            // concurrently.
            await Task.WhenAll(
                DoRefreshAsync(),
                LoadMedicalLeave()
            );
        }

        /// <summary>
        /// User-triggered refresh. Unlike InitializeAsync, it refuses to run offline: it shows a
        /// snack and leaves the current Days and _calendar untouched.
        /// </summary>
        public async Task DoRefreshActionAsync()
        {
            var isConnected = await ConnectionService.IsApiNotifyVisible();
            if (!isConnected)
            {
                SnackBarService.ShowSnack(AppResources.Error_Reload_Calendar_Connection, snackColor: _snackBarColor);
                return;
            }
            
            await Task.WhenAll(
                DoRefreshAsync(),
                LoadMedicalLeave()
            );
        }

        /// <summary>
        /// Always returns true, whatever the load result was. IsBusy is cleared after the load
        /// because LoadCalendarAsync catches its own exceptions.
        /// </summary>
        public async Task<bool> DoRefreshAsync()
        {
            IsBusy = true;
            // Initialize calendar
            await LoadCalendarAsync();
            IsBusy = false;

            return true;
        }
        
        /// <summary>
        /// Asks for confirmation, then copies _calendar's events into a device calendar named from
        /// resources. Success or error is tracked under "export_schedule".
        /// </summary>
        private async Task ExportCalendarAsync()
        {
            await MessageService.ShowConfirmation(
                AppResources.Scheduler_Share_Popup_Title,
                AppResources.Scheduler_Share_Popup_Description,
                AppResources.Scheduler_Share_Popup_CancelButton,
                default,
                AppResources.Scheduler_Share_Popup_AcceptButton,
                async () =>
                {
                    try
                    {
                        IsBusyText = AppResources.Scheduler_Working_ExportNative_Label;
                        IsBusy = true;

                        var calendarName = AppResources.Scheduler_Export_Native_CalendarName;
                        // Passes whatever calendar is currently loaded. The callback clears IsBusy
                        // when the export service invokes it, and the finally block clears it
                        // again on every path.
                        await _exportToNativeService.ExportEventsToNative(_calendar, calendarName, 
                            "#FFCC00",
                            () =>
                            {
                                IsBusy = false;
                            });

                        FirebaseAnalyticsService.TrackNotifySuccessEvent("export_schedule");
                    }
                    catch (Exception exception)
                    {
                        FirebaseAnalyticsService.TrackNotifyErrorEvent("export_schedule", exception.Message);
                        // The exception is handled here, so the confirmation dialog's action never
                        // sees it.
                        ProcessException(exception);
                    }
                    finally
                    {
                        IsBusy = false;
                    }
                    
                });
        }

        /// <summary>
        /// PDF export always starts with the date-range dialog. The actual navigation happens in
        /// DownloadPdf.
        /// </summary>
        private void ExportCalendarToPdf()
        {
            ShowDatePeriodSelectorDialog();
        }

        private void ShowDatePeriodSelectorDialog()
        {
            // Runs on the main thread because it builds and shows a dialog.
            InvokeOnMainThread(async () =>
            {
                // The default range is the whole current UTC month, from day 1 to DaysInMonth. For
                // a 30-day month that is day 1 to day 30, a span the 0–31 day limits accept.
                DateRange dateRange = new DateRange
                {
                    MinRangeAllowed = _minPdfDays,
                    MaxRangeAllowed = _maxPdfDays,
                    Begin = { Value = new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month, 1) },
                    End = { Value =  new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month, DateTime.DaysInMonth(DateTime.UtcNow.Year, DateTime.UtcNow.Month))}
                };
            
                // The confirm callback hands DownloadPdf's bool result back to the dialog service.
                await MessageService.ShowDateRangeSelectorDialog(dateRange, default, 
                    async () =>
                    {
                        return await DownloadPdf(dateRange);
                    });
            });
        }
        
        /// <summary>
        /// Runs its checks in order: connection, control validation, date order, then range length.
        /// The first one that fails shows a snack and returns false, so a later check never runs on
        /// bad input.
        /// </summary>
        private async Task<bool> DownloadPdf(DateRange dateRange)
        {
            try
            {
                var isConnected =
                    await CheckConnection(hasToShowDialog: false, translate: true, showSnackBar: true);

                if (!isConnected)
                    return false;

                var isNotValid = !dateRange.ValidateControls();
                if (isNotValid)
                {
                    SnackBarService.ShowSnack(AppResources.Reports_Validation_Error_Message_Generic,
                        snackColor: Color.FromRgb(210, 70, 12));
                    return false;
                }

                // A false EndGreaterThanBegin also covers an end equal to the begin, which gets
                // the inverted-range message.
                var intervalBeginIsGreaterOrEqualToEnd = !dateRange.EndGreaterThanBegin;
                if (intervalBeginIsGreaterOrEqualToEnd)
                {
                    SnackBarService.ShowSnack(AppResources.Error_DatesInvertedRange,
                        snackColor: Color.FromRgb(210, 70, 12));
                    return false;
                }
                
                var isWrongRange = !dateRange.IsRangeValid;
                if (isWrongRange)
                {
                    // With the limits of 0 and 31 days, the message is formatted with 1 and 31, so
                    // the user sees the range as inclusive days.
                    SnackBarService.ShowSnack(
                        string.Format(
                            AppResources.Error_DatesBetweenRange, 
                            _minPdfDays.Days + 1,
                            _maxPdfDays.Days),
                        snackColor: Color.FromRgb(210, 70, 12));
                    return false;
                }
                
                // Opens the PDF page with the chosen range and returns its bool result. That
                // result decides which analytics event is tracked.
                var result = 
                    await NavigationService.Navigate<CalendarPdfViewModel, DateRange>(dateRange);
                
                if(result)
                    FirebaseAnalyticsService.TrackNotifySuccessEvent("download_schedule");
                else
                    FirebaseAnalyticsService.TrackNotifyErrorEvent("download_schedule", 
                        $"Error navigating to {nameof(CalendarPdfViewModel)} for {dateRange.Begin?.Value}-{dateRange.End?.Value} range");

                return result;
            }
            catch (Exception exception)
            {
                // Any exception inside the checks or the navigation ends here. It is tracked,
                // shown as a generic error, and reported as false to the dialog.
                FirebaseAnalyticsService.TrackNotifyErrorEvent("download_schedule", 
                    $"StackTrace:\u00A0{exception.StackTrace} -- Message: {exception.Message}");
                ShowGenericError(false);
                ProcessException(exception);
            }

            return false;
        }

        /// <summary>
        /// The sender is typed as string in both subscriptions. The keys must match the strings
        /// passed to Send, such as the one in LoadRankTypesAsync.
        /// </summary>
        private void Subscribe()
        {
            _messagingCenterService.Subscribe<string, ChainRankType>(this, "RanksRefreshed", RankTypeBases);
            _messagingCenterService.Subscribe<string, IEnumerable<CalendarDay>>(this, "ScheduleDaysRefresh", DaysRefreshed);
        }

        /// <summary>
        /// Merges a batch of refreshed days into the loaded calendar. Every existing day whose date
        /// matches an incoming day is removed, and the incoming days are then appended at the end.
        /// For example, if the calendar holds 30 days and the message carries 2 of them, 28 old
        /// days stay and the 2 new ones follow them. The result is saved locally and then remapped.
        /// </summary>
        private async void DaysRefreshed(string key, IEnumerable<CalendarDay> days)
        {
            // A refresh that arrives before any calendar has loaded is dropped, not stored for
            // later.
            if (_calendar == null)
                return;
            var daysInRange = _calendar.Days.ToList();
            // Matching is by calendar date only, so an incoming day replaces an existing day
            // regardless of time of day.
            daysInRange.RemoveAll(day => days.Any(d => d.Day.Date == day.Day.Date));

            daysInRange.AddRange(days);
            _calendar.Days = daysInRange;
            // Saved before remapping, so the local copy and the screen end up holding the same
            // merged days.
            await _updateCalendarLocal.ExecuteAsync(_calendar);
            
            MapCalendarItems();
        }

        /// <summary>
        /// Removes both subscriptions made by Subscribe. Keys and type arguments must match for the
        /// removal to apply.
        /// </summary>
        private void Unsubscribe()
        {
            _messagingCenterService.Unsubscribe<string,  ChainRankType>(this, "RanksRefreshed");
            _messagingCenterService.Unsubscribe<string, IEnumerable<CalendarDay>>(this, "ScheduleDaysRefresh");
        }

        /// <summary>
        /// Flags an error when the rank-type load failed or returned an empty set. Any other result
        /// clears the flag.
        /// </summary>
        private void RankTypeBases(string key, ChainRankType rankTypesResult)
        {
            HasErrors = !rankTypesResult.IsSuccess || rankTypesResult.Data.IsEmpty;
        }

        /// <summary>
        /// Check-in signature entry point. It stops with a snack when the API cannot be reached,
        /// before showing any dialog.
        /// </summary>
        private async Task SignAsync()
        {
            var isConnected = await ConnectionService.IsApiNotifyVisible();
            if (!isConnected)
            {
                SnackBarService.ShowSnack(AppResources.Signature_Checkin_NoConnection, snackColor: _snackBarColor);
                return;
            }

            await ShowCheckInDialogAsync();
        }

        private async Task ShowCheckInDialogAsync()
        {
            await MessageService.ShowConfirmation(
                AppResources.Signature_PopUp_Title,
                AppResources.Signature_PopUp_Description,
                AppResources.Signature_PopUp_Cancel,
                default,
                AppResources.DisplayAlert_Default_Button_Confirm,
                async () =>
                {
                    // Checks the connection again after the user confirms, this time with a dialog
                    // and no snackbar, since time has passed since SignAsync checked it.
                    var isConnected = await CheckConnection(true,true,false);
                    if (isConnected)
                    {
                        var responseCheckin = await _managementSignature.DoCheckInAsync(User.CrewData.CrewId);
                        if (responseCheckin != null)
                        {
                            // Success needs both the confirmed flag and a status of 0. Any other
                            // combination counts as refused, and the server's explanation is shown
                            // when it has one.
                            if (responseCheckin.confirmedField && responseCheckin.statusField == 0)
                            {
                                FirebaseAnalyticsService.TrackNotifySuccessEvent("checkin_schedule");
                                    SnackBarService.ShowSnack(AppResources.Signature_Checkin_Complete);
                                
                            }
                            else
                            {
                                FirebaseAnalyticsService.TrackNotifyNotAllowedEvent("checkin_schedule");
                                string message = !string.IsNullOrEmpty(responseCheckin.errorExplanationField)
                                    ? responseCheckin.errorExplanationField
                                    : AppResources.Signature_Checkin_Failed;

                                SnackBarService.ShowSnack(message, snackColor: _snackBarColor);
                            }
                        }
                        else
                        {
                            // A null response is treated as a failure to sign, not as a refusal.
                            FirebaseAnalyticsService.TrackNotifyErrorEvent("checkin_schedule", "Can not sign");
                            SnackBarService.ShowSnack(AppResources.SnackBar_Generic_Error, snackColor: Color.FromRgb(210, 70, 12));
                        }
                    }
                });
        }

        /// <summary>
        /// Reads rank types from local storage first. It calls the API only when the local result
        /// failed or was empty and a connection exists.
        /// </summary>
        private async Task LoadRankTypesAsync()
        {
            OperationResult<RankTypes> rankTypesResult = await _getRankTypesFromLocalApplicationService.ExecuteAsync();

            if (!rankTypesResult.IsSuccess || rankTypesResult.Data.IsEmpty)
            {
                var hasConnection = await CheckConnection(true, true, false);
                if (hasConnection)
                {
                    rankTypesResult = await _getRankTypesFromApiAndSaveLocalApplicationService.ExecuteAsync();
                    // Broadcasts the API result under "RanksRefreshed". This instance's own
                    // subscription receives it too and updates HasErrors.
                    _messagingCenterService.Send("RanksRefreshed", "RanksRefreshed", rankTypesResult);
                }
            }
        }

        /// <summary>
        /// Returns true only when a non-empty calendar was loaded and mapped. On every false path,
        /// _calendar and Days keep their previous values.
        /// </summary>
        private async Task<bool> LoadCalendarAsync()
        {
            try
            {
                IsBusyText = AppResources.Scheduler_Working_Label;
                // Stays null when there is no connection. The checks below use that to go straight
                // to the local copy without reporting an API error.
                ChainResult resCalendar = default;

                var hasConnection = await CheckConnection(hasToShowDialog: false, translate: true, showSnackBar: true);
                if (hasConnection)
                {
                    // The range runs from day 1 of the current local month to the last day of the
                    // next month. In November that is 1 November to 31 December, and in December
                    // AddMonths carries into January of the next year.
                    var initialDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
                    var dateNextMonth = DateTime.Now.AddMonths(1);
                    var endDate = new DateTime(dateNextMonth.Year, dateNextMonth.Month, DateTime.DaysInMonth(dateNextMonth.Year, dateNextMonth.Month));
                    resCalendar = await _getCalendarApi.ExecuteAsync(initialDate, endDate);
                }

                // A failed API result is reported to the user and tracked, then the code falls
                // through to the local copy instead of returning.
                if(resCalendar != null && !resCalendar.IsSuccess)
                {
                    ShowGenericError(false);
                    FirebaseAnalyticsService.TrackNotifyErrorEvent("update_schedule", resCalendar.Errors);
                }
                
                if (resCalendar == null || !resCalendar.IsSuccess)
                {
                    resCalendar = await _getCalendarLocal.ExecuteAsync();
                }

                // A failed or empty result at this point, whether from the API or from local
                // storage, is tracked and ends the load.
                if (!resCalendar.IsSuccess || resCalendar.Data.IsEmpty)
                {
                    FirebaseAnalyticsService.TrackNotifyErrorEvent("update_schedule", resCalendar.Errors);
                    return false;
                }

                _calendar = resCalendar.Data;
                LastUpdate = _calendar.LastUpdateUtc.ToLocalTime();

                // Tries the visible month first, then the first stored entry. When neither exists,
                // ScheduledHours keeps its previous text.
                var currentMonthScheduledHours = _calendar.MonthsScheduledHours.FindByMonthAndYear(CurrentMonth) ??
                                                 _calendar.MonthsScheduledHours.FirstOrDefault();

                if (currentMonthScheduledHours != null)
                {
                    ScheduledHours = currentMonthScheduledHours.FormattedScheduledHours;
                }

                // Builds Days from the new calendar. The remap also sets LastUpdate again, to the
                // same value.
                MapCalendarItems();
                FirebaseAnalyticsService.TrackNotifySuccessEvent("update_schedule");
                return true;
            }
            catch (Exception exception)
            {
                FirebaseAnalyticsService.TrackNotifyErrorEvent("update_schedule", exception.Message + ", " + exception.StackTrace);
                ShowGenericError(false);
                ProcessException(exception);
            }

            return false;
        }

        /// <summary>
        /// Always records the month, even with no calendar loaded. ScheduledHours changes only when
        /// the calendar has an entry for that month; otherwise it keeps its earlier text.
        /// </summary>
        private void OnMonthChange(DateTime date)
        {
            CurrentMonth = date;

            if (_calendar == null)
                return;

            var currentMonthScheduledHours = _calendar.MonthsScheduledHours.FindByMonthAndYear(CurrentMonth);

            if (currentMonthScheduledHours == null)
                return;

            ScheduledHours = currentMonthScheduledHours.FormattedScheduledHours;
        }

        /// <summary>
        /// Tries the activity's runtime type in order: e-learning, ground, simulator, flight. The
        /// first match navigates and returns. Activities that are not navigable, or of any other
        /// type, open nothing.
        /// </summary>
        private async void NavigateToActivity(CalendarActivity calendarActivity)
        {
            if (calendarActivity.IsNavigableActivity)
            {
                var activity = calendarActivity.Activity;

                try
                {
                    var elearningActivity = activity as ElearningActivity;

                    if (elearningActivity != null)
                    {
                        // Collects every e-learning activity on the same date as the tapped one
                        // and passes the whole list. If no calendar day matches, the list is null.
                        var elearningActivities = _calendar.Days.FirstOrDefault(day =>
                                day.Day.Date.Date == elearningActivity.BeginActivity.Date)
                            ?.Activities.OfType<ElearningActivity>().ToList();

                        await NavigationService.Navigate<ElearningActivityViewModel,
                            IList<ElearningActivity>>(elearningActivities);

                        return;
                    }

                    var groundActivity = activity as GroundActivity;

                    if (groundActivity != null)
                    {
                        // Invalid ground activities get a snack instead of a page. Simulator
                        // activities below follow the same rule.
                        var isValid = groundActivity.IsValid;
                        if (!isValid)
                        {
                            SnackBarService.ShowSnack(AppResources.Calendar_GroundTraining_Activity_NotValid,
                                snackColor: _snackBarColor);
                            return;
                        }

                        await NavigationService.Navigate<GroundTrainingActivityViewModel, Activity>(groundActivity);
                        return;
                    }
                    
                    var simulatorActivity = activity as SimulatorActivity;

                    if (simulatorActivity != null)
                    {
                        var isValid = simulatorActivity.IsValid;
                        if (!isValid)
                        {
                            SnackBarService.ShowSnack(AppResources.Calendar_Simulator_Activity_NotValid,
                                snackColor: _snackBarColor);
                            return;
                        }

                        await NavigationService.Navigate<SimulatorActivityViewModel, Activity>(simulatorActivity);
                        return;
                    }
                    
                    // Stays null for non-flight activities. That makes the IsNullOrEmpty check
                    // true and skips the flight branch before flightActivity is read.
                    IEnumerable<FlightExtended> flights = null;
                    
                    var flightActivity = activity as FlightActivity;
                    if (flightActivity != null)
                        flights = flightActivity.FlightDetails;
                    
                    // Positional flights, and flights without detail legs, don't open the flight
                    // detail page.
                    if (!flights.IsNullOrEmpty() && !flightActivity.IsPositional)
                    {
                        // Registration ids of the activity's aircraft, with missing ones dropped.
                        // They filter the calendar's deferreds down to the aircraft actually
                        // flown.
                        var aircrafts = flights.Select(f => f.Aircraft?.AircraftRegistrationId).Where(aircraft => aircraft != null);
                        
                        await NavigationService.Navigate<FlightActivityViewModel,FlightEventParameters>(
                            new FlightEventParameters
                            {
                                Activity = flightActivity,
                                Deferreds = _calendar.Deferreds.Where(d => aircrafts.Contains(d.AircraftRegistration)).ToList(),
                                Functionalities = _viewFunctionalities.ToList(),
                                CabinServices = _calendar.CabinServices,
                                RegistrationsData = _calendar.RegistrationsData
                            });
                    }

                }
                catch (Exception exception)
                {
                    ProcessException(exception);
                }
            }
        }

        /// <summary>
        /// Passes the tapped day straight to the memo page, with no checks.
        /// </summary>
        private async void NavigateToDayMemos(CalendarItem calendarItem)
        {
            await NavigationService.Navigate<CalendarDayMemoViewModel, CalendarItem>(calendarItem);
        }
        
        /// <summary>
        /// Remaps Days only when the settings page returns a success with a context other than
        /// DisplayOffDay.
        /// </summary>
        private async void NavigateToCalendarSettings()
        {
            var calendarResult = await NavigationService.Navigate<CalendarSettingsViewModel, OperationResult<Models.Calendar.Settings.CalendarSettingContext>>();

            if (!calendarResult.IsSuccess)
                return;

            if(calendarResult.Data == Models.Calendar.Settings.CalendarSettingContext.DisplayOffDay)
                return;

            MapCalendarItems();
        }

        /// <summary>
        /// Requires _calendar to be non-null. It converts the days using the current user and
        /// replaces Days with the result.
        /// </summary>
        private void MapCalendarItems()
        {
            Days = _calendar.Days.ToModel(User).ToObservableCollection();
            LastUpdate = _calendar.LastUpdateUtc.ToLocalTime();
        }

        /// <summary>
        /// An unsuccessful result shows the "not reported" snack. Only the Absence and Delay
        /// contexts have success messages, and any other value shows nothing.
        /// </summary>
        private async void NavigateToReportCheckInDelay()
        {
            var result =
                await NavigationService.Navigate<CheckInDelayViewModel, OperationResult<Models.CheckInDelay.KnownCheckInContext>>();

            if (!result.IsSuccess)
            {
                ShowSnackError(AppResources.Calendar_CheckIn_Delay_Reported_KO);
                return;
            }

            switch (result.Data)
            {
                case Models.CheckInDelay.KnownCheckInContext.Absence:
                    ShowSnackSuccess(AppResources.Calendar_CheckIn_Absence_Reported_Ok);
                    break;
                case Models.CheckInDelay.KnownCheckInContext.Delay:
                    ShowSnackSuccess(AppResources.Calendar_CheckIn_Delay_Reported_Ok);
                    break;
            }
        }

        /// <summary>
        /// Silent-push handler. It finds the flight leg that matches on operation date, flight
        /// number and departure, overwrites its traffic control times, and saves the calendar
        /// locally. The screen items are not remapped here. It reads _calendar directly, so a push
        /// that arrives before any calendar has loaded is ignored.
        /// </summary>
        public async void OnSilentPushRecived(ReaSilentPush push)
        {
            if (_calendar == null)
                return;

            // Matches only FlightActivity by exact type, then searches every leg on every day. The
            // first leg matching operation date, flight number and departure is used.
            var aircraftFlight = _calendar.Days
                .SelectMany(d => d.Activities)
                .Where(a => a.GetType() == typeof(FlightActivity))
                .Cast<FlightActivity>()
                .ToList()
                .SelectMany(a => a.FlightDetails)
                .ToList()
                .FirstOrDefault(f => f.OperationDate.Date == push.OperationDate.Date
                                    && f.FlightNumber == push.FlightNumber
                                    && f.Departure == push.Departure);

            // Legs with no traffic-control object are left alone, so the push never creates one.
            if (aircraftFlight?.TrafficControlTime == null)
                return;

            aircraftFlight.TrafficControlTime.Tobt = push.Tobt;
            aircraftFlight.TrafficControlTime.Ctot = push.Ctot;
            aircraftFlight.TrafficControlTime.Tsat = push.Tsat;
            aircraftFlight.TrafficControlTime.Rea = push.ReaIsActive;

            await _updateCalendarLocal.ExecuteAsync(_calendar);
        }

        private async void NavigateToMedicalLeaves()
        {
            await NavigationService.Navigate<MedicalManagementViewModel>();
        }

        /// <summary>
        /// Loads the medical configuration keyed by the lower-cased country contract, or "default"
        /// when that is empty, plus the crew id. A failed response leaves ActiveMedicalLeave
        /// unchanged.
        /// </summary>
        private async Task LoadMedicalLeave()
        {
            var countryContract = User.CountryContract.IsNullOrEmpty() ? "default" : User.CountryContract.ToLower();
            
            var response = await _getMedicalConfiguration.ExecuteAsync(countryContract, User.CrewData.CrewId);
            if (!response.IsSuccess)
                return;
            
            ActiveMedicalLeave = response.Data.MedicalLeave;
        }

        /// <summary>
        /// The request event is tracked as soon as the dialog opens. Cancelling tracks a separate
        /// event, and only confirming runs the send.
        /// </summary>
        private async void PositionalFlightCancellationRequest(CalendarFlight flight)
        {
            FirebaseAnalyticsService.TrackNotifySuccessEvent("canceldhc_request");
            await MessageService.ShowConfirmationImage(
                AppResources.Calendar_Activity_Flight_Page_Cancel_Positional_Flight,
                AppResources.Calendar_Activity_Flight_Page_Cancel_Positional_Flight_Message,
                AppResources.Calendar_Activity_Flight_Page_Cancel_Positional_Flight_Cancel,
                () => { FirebaseAnalyticsService.TrackNotifySuccessEvent("canceldhc_request_cancelled"); },
                AppResources.Calendar_Activity_Flight_Page_Cancel_Positional_Flight_Confirm,
                async () =>
                {
                    try
                    {
                        await SendPositionalFLightCancellationRequest(flight);
                    }
                    catch (Exception exception)
                    {
                        // Clears IsBusy, because the send method sets it at its start but has no
                        // finally block to clear it on an exception.
                        IsBusy = false;
                        ProcessException(exception);
                    }
                },
                false,
                TextAlignment.Center);
        }

        /// <summary>
        /// Every exit path resets IsBusy itself, because there is no finally block. An exception
        /// thrown by a use case leaves IsBusy set, and the confirm action resets it.
        /// </summary>
        private async Task SendPositionalFLightCancellationRequest(CalendarFlight flight)
        {
            IsBusy = true;
            
            // Looks for existing TaskDec tasks for this crew member and flight number, up to the
            // flight's last departure time, or now if that is missing.
            var tasks = await _getTasksByFilter.ExecuteAsync(
                User.CrewData.CrewId.Yield(),
                categories: Category.TaskDec.Yield(),
                flightNumbers: flight.FlightNumber.ToString().Yield(),
                endDate: flight.Flight.LastTimeOfDeparture ?? DateTime.UtcNow);

            if (!tasks.IsSuccess)
            {
                FirebaseAnalyticsService.TrackNotifyErrorEvent("canceldhc_request_failed", tasks.Errors);
                IsBusy = false;

                ShowSnackError(AppResources
                    .Calendar_Activity_Flight_Page_Cancel_Positional_Flight_Error);
                return;
            }

            // Each task's metadata is read as a JSON date, and tasks with empty metadata are
            // skipped. A request counts as a duplicate when that date equals the flight's
            // operation date exactly, time included.
            var duplicated = tasks.Data
                .Where(task => !task.Metadata.IsNullOrEmpty())
                .Any(task => JsonConvert.DeserializeObject<DateTime?>(task.Metadata) == flight.Flight.OperationDate);

            if (duplicated)
            {
                FirebaseAnalyticsService.TrackNotifyErrorEvent("canceldhc_request_duplicated", AppResources
                    .Calendar_Activity_Flight_Page_Cancel_Positional_Flight_Duplicate);
                IsBusy = false;

                ShowSnackError(AppResources
                    .Calendar_Activity_Flight_Page_Cancel_Positional_Flight_Duplicate);
                return;
            }

            // The handover is built from the flight and the user, and sent under the same TaskDec
            // category that the duplicate query filters on.
            var handover = flight.ToHandover(User);
            var response = await _sendHandoverWithCategory.ExecuteAsync(handover, Category.TaskDec);

            if (!response.IsSuccess)
            {
                FirebaseAnalyticsService.TrackNotifyErrorEvent("canceldhc_request_failed", response.Errors);
                IsBusy = false;

                ShowSnackError(AppResources
                    .Calendar_Activity_Flight_Page_Cancel_Positional_Flight_Error);
                return;
            }

            FirebaseAnalyticsService.TrackNotifySuccessEvent("canceldhc_request_success");
            IsBusy = false;
            ShowSnackSuccess(AppResources
                .Calendar_Activity_Flight_Page_Cancel_Positional_Flight_Success);
        }
        
    }
}
