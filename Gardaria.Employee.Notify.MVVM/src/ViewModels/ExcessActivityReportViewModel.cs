/*
 * Drives a duty time exceedance report form. It loads the aircraft list, builds an editable
 * DutyTimeExceedance from it, validates it and sends it through the report management service.
 * InitializeAsync and RefreshCommand share RefreshImplAsync. That method checks connectivity and
 * reads aircraft from local storage, falling back to the API. It then rebuilds both the report
 * model and the sorted Aircrafts list. Sending checks validity and the departure/arrival order,
 * and asks for confirmation when departure is not before arrival. After any send attempt it
 * returns to the root page. Closing asks for confirmation only when the report has changes.
 */
namespace Gardaria.Employee.Notify.MVVM.ViewModels
{
    using MvvmCross.Commands;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Gardaria.Employee.MVVM.ViewModels.Base.New;
    using Gardaria.Employee.Notify.BL.IManagement;
    using Gardaria.Employee.Notify.MVVM.Models.ExcessActivity;
    using Gardaria.Employee.Notify.MVVM.Models.MocModels;
    using Gardaria.Employee.Notify.Resources;
    using Gardaria.Employee.Services.Extensions;
    using WelsaLin.CrossCutting;
    using WelsaLin.CrossCutting.ComponentModel;
    using WelsaLin.Domain.Common.ValueObject;
    using WelsaLin.UseCases.Common.Aircrafts;
    using Xamarin.Forms;

    public class ExcessActivityReportViewModel : BaseViewModel
    {
        /// <summary>
        /// Receives the finished report entity in SendReport.
        /// </summary>
        private readonly IManagementExcessActivityReport _managementDutyReport;
        private readonly GetAircraftsFromApiApplicationService _aircraftsFromApiService;
        /// <summary>
        /// Tried first; the API service is used only when the local result fails or is empty.
        /// </summary>
        private readonly GetAircraftsFromLocalApplicationService _aircraftsFromLocalService;

        public ExcessActivityReportViewModel(
            IManagementExcessActivityReport managementDutyReport,
            GetAircraftsFromApiApplicationService aircraftsFromApiService,
            GetAircraftsFromLocalApplicationService aircraftsFromLocalService)
        {
            _managementDutyReport = managementDutyReport;
            _aircraftsFromApiService = aircraftsFromApiService;
            _aircraftsFromLocalService = aircraftsFromLocalService;
        }

        #region Properties

        /// <summary>
        /// Set by RefreshImplAsync from the aircraft load result so the view can show an error
        /// state.
        /// </summary>
        private bool _hasAircraftsError;
        private IEnumerable<MocAircraft> _aircrafts;
        /// <summary>
        /// Stays null until an aircraft load succeeds; CloseReport and SendReportCheckConfirmation
        /// both handle the null case.
        /// </summary>
        private DutyTimeExceedance _dutyTimeExceedance;

        public IEnumerable<MocAircraft> Aircrafts
        {
            get => _aircrafts;
            set => SetProperty(ref _aircrafts, value);
        }

        public DutyTimeExceedance DutyTimeExceedance
        {
            get => _dutyTimeExceedance;
            set => SetProperty(ref _dutyTimeExceedance, value);
        }

        public bool HasAircraftsError
        {
            get { return _hasAircraftsError; }
            set { SetProperty(ref _hasAircraftsError, value); }
        }

        /// <summary>
        /// A new command instance is created on every read of these properties.
        /// </summary>
        public IMvxCommand CmdBack => new MvxAsyncCommand(CloseReport);

        public IMvxCommand SendReportCommand => new MvxCommand(SendReportCheckConfirmation);

        public IMvxCommand RefreshCommand => new MvxCommand(RefreshAsync);

        #endregion Properties

        #region Lifecycle

        public override async Task InitializeAsync()
        {
            IsBusy = true;

            await RefreshImplAsync();

            IsBusy = false;
        }

        #endregion Lifecycle

        #region Actions

        private async Task CloseReport()
        {
            // Crew can navigate to this report from multiple relative roots
            // PopToRoot will pop all children, not parents
            if (DutyTimeExceedance == null)
            {
                await NavigationService.PopToRootPage(this);
            }
            else if (DutyTimeExceedance.HasChanges)
            {
                // Only a report with HasChanges prompts here; the exit happens in the confirm
                // callback, while cancel leaves the user on the form.
                await MessageService.ShowConfirmation(
                        Gardaria.Employee.Resources.AppResources.GenericReport_Popup_Exit_Title,
                        Gardaria.Employee.Resources.AppResources.GenericReport_Popup_Exit_Description,
                        Gardaria.Employee.Resources.AppResources.GenericReport_Popup_Exit_CancelButton,
                        null,
                        Gardaria.Employee.Resources.AppResources.GenericReport_Popup_Exit_ExitButton,
                        async () => { await NavigationService.PopToRootPage(this); });
            }
            else
            {
                await NavigationService.PopToRootPage(this);
            }
        }

        /// <summary>
        /// Returns the local result when it succeeds with at least one aircraft; otherwise the API
        /// result is returned as is, whether it succeeds or fails.
        /// </summary>
        private async Task<OperationResult<IEnumerable<Aircraft>>> GetAircraftsResultAsync()
        {
            // 'Aircrafts' never change so is safe to use them from local storage
            var result = await _aircraftsFromLocalService.ExecuteAsync();

            if (result.IsSuccess && !result.Data.IsNullOrEmpty())
            {
                return result;
            }

            return await _aircraftsFromApiService.ExecuteAsync();
        }

        /// <summary>
        /// Is async void so it fits MvxCommand's Action signature; IsRefreshing brackets the shared
        /// refresh.
        /// </summary>
        private async void RefreshAsync()
        {
            IsRefreshing = true;

            await RefreshImplAsync();

            IsRefreshing = false;
        }

        private async Task RefreshImplAsync()
        {
            // Without a connection this returns before HasAircraftsError, DutyTimeExceedance or
            // Aircrafts change, so a refresh keeps the previous data.
            if (!await CheckConnection(true, true, false))
            {
                return;
            }

            var aircraftsResult = await GetAircraftsResultAsync();
            // A failed load leaves any earlier DutyTimeExceedance and Aircrafts in place.
            HasAircraftsError = !aircraftsResult.IsSuccess;
            if (HasAircraftsError)
            {
                return;
            }

            // A successful load replaces the report model, dropping any edits made so far.
            // Aircrafts then maps each registration id to a MocAircraft sorted by that id, so ids
            // B, A become A, B.
            DutyTimeExceedance = new DutyTimeExceedance(aircraftsResult.Data);
            Aircrafts = aircraftsResult.Data
                .Select(aircraft => new MocAircraft { AircraftId = aircraft.AircraftRegistrationId })
                .OrderBy(aircraft => aircraft.AircraftId);
        }

        private async void SendReportCheckConfirmation()
        {
            // If the aircraft load failed, DutyTimeExceedance is still null here and is treated
            // as invalid.
            if (DutyTimeExceedance == null || !DutyTimeExceedance.IsValid())
            {
                SnackBarService.ShowSnack(
                    AppResources.Reports_Validation_Error_Message_Generic,
                    snackColor: Color.FromRgb(210, 70, 12));
            }
            else if (DutyTimeExceedance.DepartureTime.Value < DutyTimeExceedance.ArrivalTime.Value)
            {
                await SendReport();
            }
            else
            {
                await MessageService.ShowConfirmationImage(
                        AppResources.Report_ExcessActivity_DepArrTimesWarningTitle,
                        AppResources.Report_ExcessActivity_DepArrTimesWarningMessage,
                        AppResources.Cancel,
                        null,
                        AppResources.Confirm,
                        async () => await SendReport(),
                        false,
                        Xamarin.Forms.TextAlignment.Center);
            }
        }

        /// <summary>
        /// Sets IsBusy and BusyText, sends the entity and shows any exception as an alert. Whether
        /// the send succeeds or fails, it pops to the root page before clearing IsBusy.
        /// </summary>
        private async Task SendReport()
        {
            IsBusy = true;

            try
            {
                // Specific busy loading message
                BusyText = Gardaria.Employee.Resources.AppResources.Reports_Sending;
                // AsEntity turns the bound form model into the entity the manager sends.
                await _managementDutyReport.SendReportAsync(DutyTimeExceedance.AsEntity());
            }
            catch (Exception e)
            {
                await MessageService.ShowAlert(e);
            }
            finally
            {
                // Back to root page
                await NavigationService.PopToRootPage(this);
                IsBusy = false;
            }
        }

        #endregion Actions
    }
}
