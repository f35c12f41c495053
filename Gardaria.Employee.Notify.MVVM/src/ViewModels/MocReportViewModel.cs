/*
 * Runs a screen for filing a report about an aircraft. On initialization or refresh it loads
 * aircraft from the local store, or from the API when that yields nothing, and builds a new
 * validatable report. It pre-fills the report from the most recent flight, flags the aircraft seen
 * that day, and fetches an estimated waiting time for the station. That estimate is fetched again
 * whenever the station field loses focus. Sending validates the report, checks connectivity, maps
 * it with its attachments onto the data-model report, then returns to the root page and creates a
 * local notification.
 */
namespace Gardaria.Employee.Notify.MVVM.ViewModels
{
    #region Usings

    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Threading.Tasks;
    using MvvmCross.Commands;
    using Gardaria.Employee.Entities.Models;
    using Gardaria.Employee.MVVM.Models.Collections;
    using Gardaria.Employee.MVVM.Models.Utils;
    using Gardaria.Employee.MVVM.ViewModels.Base.New;
    using Gardaria.Employee.Notify.BL.IManagement;
    using Gardaria.Employee.Notify.Entities.DataModel;
    using Gardaria.Employee.Notify.MVVM.Models.MocModels;
    using Gardaria.Employee.Notify.MVVM.Validation.Reports.MocReport;
    using Gardaria.Employee.Notify.Resources;
    using Gardaria.Employee.Services.Extensions;
    using Gardaria.Employee.Services.IServices;
    using Gardaria.Employee.Services.Validation;
    using WelsaLin.CrossCutting;
    using WelsaLin.CrossCutting.ComponentModel;
    using WelsaLin.UseCases.Common.Aircrafts;
    using Xamarin.Forms;
    using MocReport = Gardaria.Employee.Notify.MVVM.Models.MocModels.MocReport;

    #endregion

    public class MocReportViewModel : BaseViewModel
    {
        private string _loadingText;
        /// <summary>
        /// Chosen once, when the view model is built, from the production flag; it is used only for
        /// the tel: link in the send-failure dialog.
        /// </summary>
        private readonly string MocPhoneNumber = AppConfiguration.Instance.IsPro ? "+34900000000" : "+34000000001";
        private bool _waitingTimeError;
        private bool _hasAircraftsToday;
        private bool _hasAircraftsError;

        /// <summary>
        /// Stays null until a refresh gets a non-empty aircraft list, and each later successful
        /// refresh replaces it, discarding earlier edits.
        /// </summary>
        private IValidity<MocReport> _report;

        private bool _isWaitingTimeRefreshing;

        private IEnumerable<MocAircraft> _mocAircrafts;

        private IEnumerable<MocAircraft> _todayMocAircrafts;
        private MocEstimatedWaitingTime _estimatedWaitingTime;

        private readonly IManagementMocReport _managementMocReport;
        private readonly INotificationsService _notificationService;
        private readonly GetAircraftsFromApiApplicationService _aircraftsFromApiService;
        private readonly GetAircraftsFromLocalApplicationService _aircraftsFromLocalService;

        public IValidity<MocReport> Report
        {
            get => _report;
            set => SetProperty(ref _report, value);
        }

        public string LoadingText
        {
            get => _loadingText;
            set => SetProperty(ref _loadingText, value);
        }

        public MocEstimatedWaitingTime EstimatedWaitingTime
        {
            get => _estimatedWaitingTime;
            set => SetProperty(ref _estimatedWaitingTime, value);
        }

        public IEnumerable<MocAircraft> MocAircrafts
        {
            get => _mocAircrafts;
            set => SetProperty(ref _mocAircrafts, value);
        }

        public IEnumerable<MocAircraft> TodayMocAircrafts
        {
            get => _todayMocAircrafts;
            set => SetProperty(ref _todayMocAircrafts, value);
        }

        public bool IsWaitingTimeRefreshing
        {
            get => _isWaitingTimeRefreshing;
            set => SetProperty(ref _isWaitingTimeRefreshing, value);
        }

        public bool WaitingTimeError
        {
            get => _waitingTimeError;
            set => SetProperty(ref _waitingTimeError, value);
        }

        public bool HasAirCraftsToday
        {
            get => _hasAircraftsToday;
            set => SetProperty(ref _hasAircraftsToday, value);
        }

        public bool HasAircraftsError
        {
            get => _hasAircraftsError;
            set => SetProperty(ref _hasAircraftsError, value);
        }

        /// <summary>
        /// Each getter builds a new command instance on every access.
        /// </summary>
        public IMvxAsyncCommand SendReportCommand => new MvxAsyncCommand(SendReportAsync);

        public IMvxCommand<MocAircraft> SelectedAircraftCommand => new MvxCommand<MocAircraft>(SelectedAircraft);

        public IMvxAsyncCommand OnStationLostFocusCommand => new MvxAsyncCommand(LoadEstimatedWaitingTimeAsync);

        public IMvxCommand RefreshCommand => new MvxCommand(RefreshAsync);

        public IMvxAsyncCommand CmdBack => new MvxAsyncCommand(async () => await CloseReportAsync());

        public MocReportViewModel(IManagementMocReport managementMocReport,
            INotificationsService notificationService,
            GetAircraftsFromApiApplicationService aircraftsFromApiService,
            GetAircraftsFromLocalApplicationService aircraftsFromLocalService)
        {
            _managementMocReport = managementMocReport;
            _notificationService = notificationService;
            _aircraftsFromApiService = aircraftsFromApiService;
            _aircraftsFromLocalService = aircraftsFromLocalService;
        }

        /// <summary>
        /// RefreshImplAsync returns normally on its early exits (no connection, no aircraft), so
        /// IsBusy is cleared in those cases too.
        /// </summary>
        public override async Task InitializeAsync()
        {
            LoadingText = "Loading report";

            IsBusy = true;

            await RefreshImplAsync();

            IsBusy = false;
        }

        #region Helper Methods

        private async Task CloseReportAsync()
        {
            // A confirmation is asked only for a ValidatableMocReport that already holds values;
            // otherwise the page pops at once. Either way, navigation exceptions are traced, not
            // rethrown.
            if (Report is ValidatableMocReport u && u.HasValues())
            {
                await MessageService.ShowConfirmation(AppResources.Reports_Exit_Title,
                    AppResources.Reports_Exit_Message, AppResources.DisplayAlert_Default_Button_Cancel, null,
                    AppResources.DisplayAlert_Default_Button_Confirm, async () =>
                    {
                        try
                        {
                            await NavigationService.PopToRootPage(this);
                        }
                        catch (Exception e)
                        {
                            Trace.TraceInformation(e.ToString());
                        }
                    });
            }
            else
            {
                try
                {
                    await NavigationService.PopToRootPage(this);
                }
                catch (Exception e)
                {
                    Trace.TraceInformation(e.ToString());
                }
            }
        }

        /// <summary>
        /// Local data wins only if the call succeeded and returned at least one aircraft. A
        /// successful but empty local result falls through to the API, whose result is returned as
        /// is, even if it failed.
        /// </summary>
        private async Task<OperationResult<IEnumerable<WelsaLin.Domain.Common.ValueObject.Aircraft>>> GetAircraftsResultAsync()
        {
            var localAircraftsResult = await _aircraftsFromLocalService.ExecuteAsync();
            return localAircraftsResult.IsSuccess && !localAircraftsResult.Data.IsNullOrEmpty() ? localAircraftsResult : await _aircraftsFromApiService.ExecuteAsync();
        }

        private async Task LoadEstimatedWaitingTimeAsync()
        {
            // With no station or no connection it returns quietly, and neither
            // IsWaitingTimeRefreshing nor WaitingTimeError changes.
            if (string.IsNullOrWhiteSpace(Report?.Value.Station) || !ConnectionService.IsConnected()){ return; }

            IsWaitingTimeRefreshing = true;
            WaitingTimeError = false;

            try
            {
                EstimatedWaitingTime = await _managementMocReport.GetMocEstimatedWaitingTimeAsync(Report.Value.Station);

                // An estimate that comes back invalid is still kept, and its messages are shown
                // joined with a trailing space each, so "A" and "B" become "A B ". Only an
                // exception sets WaitingTimeError.
                if (EstimatedWaitingTime != null && !EstimatedWaitingTime.IsValid)
                {
                    var errors = string.Empty;
                    EstimatedWaitingTime.ErrorMessages.ForEach(c => errors += c + " ");
                    await MessageService.ShowAlert(errors);
                }
            }
            catch
            {
                SnackBarService.ShowSnack(AppResources.GetEstimatedWaitingTimeError, null, snackColor: Color.FromRgb(210, 70, 12));
                WaitingTimeError = true;
                EstimatedWaitingTime = null;
            }

            // Reached after both the success path and the catch, so the spinner always stops once
            // a request was made.
            IsWaitingTimeRefreshing = false;
        }

        /// <summary>
        /// Declared async void because MvxCommand takes a plain action. It runs the same load as
        /// InitializeAsync, but toggles IsRefreshing instead of IsBusy.
        /// </summary>
        private async void RefreshAsync()
        {
            IsRefreshing = true;

            await RefreshImplAsync();

            IsRefreshing = false;
        }

        private async Task RefreshImplAsync()
        {
            // When the connection check fails, nothing is loaded and Report, MocAircrafts and the
            // error flags keep their previous values.
            if (!await CheckConnection(true))
            {
                return;
            }

            var localAircraftResult = await GetAircraftsResultAsync();

            // True for a failed result and also for a successful but empty one. Either way, the
            // rest of the load is skipped.
            HasAircraftsError = !localAircraftResult.IsSuccess || localAircraftResult.Data.IsNullOrEmpty();

            if (HasAircraftsError) return;

            Report = new ValidatableMocReport(localAircraftResult.Data);

            // ToList keeps one set of MocAircraft objects. Without it, each enumeration of the
            // deferred Select would create new instances, and the IsToday flags set below would be
            // lost before TodayMocAircrafts filters them.
            MocAircrafts = localAircraftResult.Data.Select(aircraft =>
                    new MocAircraft { AircraftId = aircraft.AircraftRegistrationId })
                .OrderBy(aircraft => aircraft.AircraftId).ToList();

            // Set before the try, so the pilot code is filled even if the report data call throws.
            Report.Value.PilotCode = User.CrewData.CrewId.ToString();

            try
            {
                var mocData = await _managementMocReport.GetMocDataAsync();

                // Without a recent flight these three fields become null; the report was just
                // created, so no user input is lost.
                Report.Value.Station = mocData.RecentFlight?.Arrival;
                Report.Value.AircraftCode = mocData.RecentFlight?.Aircraft?.AircraftRegistrationId;
                Report.Value.Parking = mocData.RecentFlight?.ArrivalStand;

                MocAircrafts.ForEach(aircraft =>
                {
                    // Aircraft are matched to the day's list by registration id.
                    if (mocData.DayAircrafts.Contains(aircraft.AircraftId))
                    {
                        aircraft.IsToday = true;
                    }
                });

                // This is a deferred query over the materialized list, so it reflects IsToday
                // values at the time it is enumerated.
                TodayMocAircrafts = MocAircrafts
                    .Where(c => c.IsToday)
                    .OrderBy(c => c.AircraftId);

                HasAirCraftsToday = TodayMocAircrafts.Any();

                // Reached only when GetMocDataAsync succeeded. If that call throws, Station stays
                // unset and no waiting time is loaded.
                await LoadEstimatedWaitingTimeAsync();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The order is validation, then connectivity, then the send. IsBusy is raised first, so
        /// each early exit must clear it itself.
        /// </summary>
        private async Task SendReportAsync()
        {
            LoadingText = AppResources.Sending_Moc_Report;
            IsBusy = true;

            if (Report == null || !Report.Validate())
            {
                SnackBarService.ShowSnack(AppResources.Reports_Error_Message_Generic, null, snackColor: Color.FromRgb(210, 70, 12));
                IsBusy = false;
                return;
            }

            if (!ConnectionService.IsConnected())
            {
                SnackBarService.ShowSnack(AppResources.ManagementLogin_Error_NoInternetConnection, null, snackColor: Color.FromRgb(210, 70, 12));
                IsBusy = false;
                return;
            }

            try
            {
                await _managementMocReport.SendMocReportAsync(MapMocReport());
            }
            catch
            {
                // The left button only closes the dialog; the right button opens a tel: URI that
                // dials MocPhoneNumber.
                await MessageService.ShowConfirmationImage(AppResources.MocReportSendingErrorTitle,
                    AppResources.MocReportSendingErrorMessage, AppResources.MocReportSendingErrorLeftButton, null,
                    AppResources.MocReportSendingErrorRightButton, () => Device.OpenUri(new Uri($"tel:{MocPhoneNumber}")));
                IsBusy = false;
                return;
            }

            // Reached only after SendMocReportAsync completes without throwing. The notification
            // text stamps the local time as day/month/year hours:minutes.
            await NavigationService.PopToRootPage(this);

            _notificationService.Create(AppResources.MocReport,
                $"El informe se ha notificado correctamente al departamento MOC con fecha {DateTime.Now:dd/MM/yyyy HH:mm}. Gracias.");

            IsBusy = false;
        }

        /// <summary>
        /// Copies the five text fields unchanged, then appends photos before documents to Files,
        /// each attachment as its name plus its byte array.
        /// </summary>
        private Gardaria.Employee.Notify.Entities.DataModel.MocReport MapMocReport()
        {
            var mocReport = new Gardaria.Employee.Notify.Entities.DataModel.MocReport
            {
                PilotCode = Report.Value.PilotCode,
                AircraftCode = Report.Value.AircraftCode,
                Description = Report.Value.Description,
                Parking = Report.Value.Parking,
                Station = Report.Value.Station
            };

            mocReport.Files.AddRange(Report.Value.PhotoFiles?.Select(attachmentFile => new MocFile
            {
                Name = attachmentFile.Name,
                File = attachmentFile.ByteArray
            }));
            mocReport.Files.AddRange(Report.Value.DocFiles?.Select(attachmentFile => new MocFile
            {
                Name = attachmentFile.Name,
                File = attachmentFile.ByteArray
            }));

            return mocReport;
        }

        /// <summary>
        /// Only the aircraft code changes; the pre-filled station and parking keep their values.
        /// </summary>
        private void SelectedAircraft(MocAircraft aircraft) => Report.Value.AircraftCode = aircraft.AircraftId;

        #endregion
    }
}
