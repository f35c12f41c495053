/*
 * Builds the grouped list of procedures a user may open, marks items whose required reference data
 * is missing, and routes a tapped item to the screen for its Code. The list is rebuilt from
 * locally stored permissions, and each item's HasErrors flag is then worked out from local
 * airports, bases, aircraft and procedure-specific sections or questions. A pull-to-refresh
 * repeats this against the API, but only for items that are already flagged. Messages subscribed
 * after the first load re-run the same checks whenever another part of the app publishes fresh
 * data. Dispose removes those subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using FFImageLoading.Svg.Forms;
using MvvmCross.Commands;
using MvvmCross.IoC;
using MvvmCross.ViewModels;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.MVVM.Extensions;
using Gardaria.Employee.MVVM.IViewModels;
using Gardaria.Employee.MVVM.Models;
using Gardaria.Employee.MVVM.ViewModels.Base;
using Gardaria.Employee.Notify.BL.IManagement;
using Gardaria.Employee.Notify.MVVM.Extensions;
using Gardaria.Employee.Notify.MVVM.IViewModels;
using Gardaria.Employee.Notify.MVVM.Models;
using Gardaria.Employee.Notify.MVVM.Models.CabinCrewImprovementCheckModels;
using Gardaria.Employee.Notify.MVVM.Models.Enums;
using Gardaria.Employee.Notify.MVVM.Utils;
using Gardaria.Employee.Notify.MVVM.ViewModels.CabinAnnualRouteCheck;
using Gardaria.Employee.Notify.MVVM.ViewModels.CabinCrewImprovementCheck;
using Gardaria.Employee.Notify.MVVM.ViewModels.FlightReport;
using Gardaria.Employee.Notify.MVVM.ViewModels.HopOn;
using Gardaria.Employee.Notify.MVVM.ViewModels.MedicalManagement;
using Gardaria.Employee.Notify.MVVM.ViewModels.Procedures.Map;
using Gardaria.Employee.Notify.MVVM.ViewModels.Procedures.Models;
using Gardaria.Employee.Notify.MVVM.ViewModels.ReportCostumizations;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.Services.Models;
using WelsaLin.CrossCutting;
using WelsaLin.CrossCutting.Extensions;
using WelsaLin.UseCases.Common.Airports;
using WelsaLin.UseCases.Draft;

namespace Gardaria.Employee.Notify.MVVM.ViewModels.Procedures;

/// <summary>
/// Keeps a single grouped Procedures collection as shared state. Every check method looks items up
/// by Code inside it, so it must be populated before any check or message handler runs.
/// </summary>
public class ProceduresViewModel : BaseDropDownViewModel, IProceduresViewModel,
    IReportNavigator, IDisposable
{
    /// <summary>
    /// Used both to receive the refresh messages wired in Subscribe and to publish API results from
    /// the refresh path.
    /// </summary>
    private readonly IMessagingCenterService _messaging;
    private readonly IManagementLineCheckReport _managementLineCheckReport;
    private readonly IManagementNewLineCheckReport _managementNewLineCheckReport;
    private readonly IManagementPendingReport _pendingReport;
    private readonly IManagementReport _managementReport;
    private readonly IManagementReportInstance _managementReportInstance;
    private readonly Gardaria.Employee.Notify.MVVM.ViewModels.ReportCostumizations.VibrationsCustomization _vibrationCustomization;
    private readonly GetAirportsFromApiApplicationService _getAirportsFromApi;
    private readonly GetAirportsFromLocalApplicationService _getAirportsFromLocal;
    private readonly WelsaLin.UseCases.Common.Aircrafts.GetAircraftsFromApiApplicationService _getAircraftsFromApi;
    private readonly WelsaLin.UseCases.Common.Aircrafts.GetAircraftsFromLocalApplicationService _getAircraftsFromLocal;
    private readonly GetDraftReportApplicationService _getDraft;
    private readonly DeleteDraftReportApplicationService _deleteDraft;
    private readonly WelsaLin.UseCases.LineCheck.GetLineCheckQuestionsFromApiApplicationService _getLineCheckSectionsFromApi;
    private readonly WelsaLin.UseCases.LineCheck.GetLineCheckQuestionsFromLocalApplicationService _getLineCheckSectionsFromLocal;
    private readonly WelsaLin.UseCases.FlightReport.Questions.GetFlightReportQuestionsFromApiApplicationService _getFlightReportQuestionsFromApi;
    private readonly WelsaLin.UseCases.FlightReport.Questions.GetFlightReportQuestionsFromLocalApplicationService _getFlightReportQuestionsFromLocal;
    private readonly WelsaLin.UseCases.CabinAnnualRouteCheck.GetCarckSectionsFromLocalApplicationService _getCarckSectionsFromLocal;
    private readonly WelsaLin.UseCases.CabinCrewImprovementCheck.GetCcicSectionsFromLocalApplicationService _getCcicSectionsFromLocal;
    private readonly WelsaLin.UseCases.CabinAnnualRouteCheck.GetCarckSectionsFromApiApplicationService _getCarckSectionsFromApi;
    private readonly WelsaLin.UseCases.Permissions.GetPoceduresPermissionsFromLocalApplicationService _getProceduresPermissionsFromLocal;
    private readonly WelsaLin.UseCases.Common.Airports.GetAirportBasesFromApiAndSaveLocalApplicationService _getAirportBasesFromApiAndSaveLocalApplicationService;
    private readonly WelsaLin.UseCases.Common.Airports.GetAirportBasesFromLocalApplicationService _getAirportBasesFromLocalApplicationService;
    private readonly WelsaLin.UseCases.FlightReport.Questions.GetFlightReportConfigurationFromApiApplicationService _getFlightReportConfigurationFromApi;
    private readonly WelsaLin.UseCases.FlightReport.Questions.GetFlightReportConfigurationFromLocalApplicationService _getFlightReportConfigurationFromLocal;
    /// <summary>
    /// Set by the first Dispose so that later calls do not unsubscribe again.
    /// </summary>
    private bool _disposed;
    /// <summary>
    /// Backing field for PendingReportsCount, which adds together two separate pending counts.
    /// </summary>
    private int _pendingReportsCount;
    /// <summary>
    /// Holds the report list fetched on the last navigation through the generic report branch.
    /// </summary>
    private IEnumerable<Report> _rawReports;
    /// <summary>
    /// Replaced as a whole on each reload rather than edited in place, so bindings see a single
    /// property change.
    /// </summary>
    private MvxObservableCollection<ObservableGroupCollection<string, ProcedureItemViewModel>> _procedures;

    /// <summary>
    /// Standard dispose pattern: the work is done in Dispose(true), and finalization is suppressed
    /// because nothing is left to clean up.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Releases the messaging subscriptions only on an explicit dispose, never from a finalizer,
    /// and only once.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (_disposed)
            return;

        if (disposing)
        {
            Unsubscribe();
        }

        _disposed = true;
    }

    /// <summary>
    /// Opens the report held in Utils.ReportToDraw. A report passed in here replaces the stored one
    /// first, so a later call with no argument opens the same report.
    /// </summary>
    public async Task NavigateAsync(Report? newReport = null)
    {
        try
        {
            if (newReport is not null)
            {
                // Stored before navigating because the destination screens are reached through the
                // static holder and not through a navigation parameter.
                Utils.Utils.ReportToDraw = newReport;
            }

            var report = newReport ?? Utils.Utils.ReportToDraw;
            // A report with subreports goes to the subreport list. Every other report goes
            // straight to the generic report screen.
            if (report.HasSubreports)
            {
                await NavigationService.Navigate<SubReportViewModel>();
                return;
            }

            await NavigationService.Navigate<GenericReportViewModel>();
        }
        catch (Exception ex)
        {
            this.ProcessException(ex);
        }
    }

    /// <summary>
    /// Only stores the injected services. No data is loaded until InitializeAsync runs.
    /// </summary>
    public ProceduresViewModel(IManagementLineCheckReport managementLineCheckReport,
        IMessagingCenterService messaging,
        IManagementReport managementReport,
        IManagementReportInstance managementReportInstance,
        IManagementPendingReport pendingReport,
        IManagementNewLineCheckReport managementNewLineCheckReport,
        GetAirportsFromApiApplicationService getAirportsFromApi,
        GetAirportsFromLocalApplicationService getAirportsFromLocal,
        WelsaLin.UseCases.Common.Aircrafts.GetAircraftsFromApiApplicationService getAircraftsFromApi,
        WelsaLin.UseCases.Common.Aircrafts.GetAircraftsFromLocalApplicationService getAircraftsFromLocal,
        WelsaLin.UseCases.Permissions.GetPoceduresPermissionsFromLocalApplicationService getProceduresPermissionsFromLocal,
        WelsaLin.UseCases.LineCheck.GetLineCheckQuestionsFromLocalApplicationService getLineCheckSectionsFromLocal,
        WelsaLin.UseCases.LineCheck.GetLineCheckQuestionsFromApiApplicationService getLineCheckSectionsFromApi,
        WelsaLin.UseCases.FlightReport.Questions.GetFlightReportQuestionsFromLocalApplicationService getFlightReportQuestionsFromLocal,
        WelsaLin.UseCases.FlightReport.Questions.GetFlightReportQuestionsFromApiApplicationService getFlightReportQuestionsFromApi,
        WelsaLin.UseCases.Common.Airports.GetAirportBasesFromApiAndSaveLocalApplicationService getAirportBasesFromApiAndSaveLocalApplicationService,
        WelsaLin.UseCases.Common.Airports.GetAirportBasesFromLocalApplicationService getAirportBasesFromLocalApplicationService,
        WelsaLin.UseCases.FlightReport.Questions.GetFlightReportConfigurationFromLocalApplicationService getFlightReportConfigurationFromLocal,
        WelsaLin.UseCases.FlightReport.Questions.GetFlightReportConfigurationFromApiApplicationService getFlightReportConfigurationFromApi,
        WelsaLin.UseCases.CabinAnnualRouteCheck.GetCarckSectionsFromLocalApplicationService getCarckSectionsFromLocal,
        WelsaLin.UseCases.CabinAnnualRouteCheck.GetCarckSectionsFromApiApplicationService getCarckSectionsFromApi,
        WelsaLin.UseCases.CabinCrewImprovementCheck.GetCcicSectionsFromLocalApplicationService getCcicSectionsFromLocal,
        GetDraftReportApplicationService getDraft,
        DeleteDraftReportApplicationService deleteDraft)

    {
        _messaging = messaging;
        _managementReport = managementReport;
        _managementReportInstance = managementReportInstance;
        _pendingReport = pendingReport;
        _managementLineCheckReport = managementLineCheckReport;
        _managementNewLineCheckReport = managementNewLineCheckReport;
        _getAirportsFromApi = getAirportsFromApi;
        _getAirportsFromLocal = getAirportsFromLocal;
        _getAircraftsFromApi = getAircraftsFromApi;
        _getAircraftsFromLocal = getAircraftsFromLocal;
        _getProceduresPermissionsFromLocal = getProceduresPermissionsFromLocal;
        _getLineCheckSectionsFromApi = getLineCheckSectionsFromApi;
        _getLineCheckSectionsFromLocal = getLineCheckSectionsFromLocal;
        _getFlightReportQuestionsFromApi = getFlightReportQuestionsFromApi;
        _getFlightReportQuestionsFromLocal = getFlightReportQuestionsFromLocal;
        _getCarckSectionsFromLocal = getCarckSectionsFromLocal;
        _getCarckSectionsFromApi = getCarckSectionsFromApi;
        _getDraft = getDraft;
        _deleteDraft = deleteDraft;
        _getAirportBasesFromApiAndSaveLocalApplicationService = getAirportBasesFromApiAndSaveLocalApplicationService;
        _getAirportBasesFromLocalApplicationService = getAirportBasesFromLocalApplicationService;
        _getFlightReportConfigurationFromApi = getFlightReportConfigurationFromApi;
        _getFlightReportConfigurationFromLocal = getFlightReportConfigurationFromLocal;
        _getCcicSectionsFromLocal = getCcicSectionsFromLocal;
        // One customization instance is kept for the lifetime of the view model and reused on
        // every Vibration navigation.
        _vibrationCustomization = new Gardaria.Employee.Notify.MVVM.ViewModels.ReportCostumizations.VibrationsCustomization();

    }

    /// <summary>
    /// Outer groups are keyed by ProcedureTypeTitle, and each group holds the items for that title.
    /// </summary>
    public MvxObservableCollection<ObservableGroupCollection<string, ProcedureItemViewModel>> Procedures
    {
        get => _procedures;
        set => SetProperty(ref _procedures, value);
    }

    /// <summary>
    /// Holds the sum of the report-instance and pending-report counts, for example 2 + 3 = 5.
    /// </summary>
    public int PendingReportsCount
    {
        get => _pendingReportsCount;
        set => SetProperty(ref _pendingReportsCount, value);
    }

    /// <summary>
    /// Each read of these command properties creates a new command instance.
    /// </summary>
    public MvxAsyncCommand CmdPendingReports => new(NavigateToPendingReportsAsync);
    public IMvxAsyncCommand CmdRefresh => new MvxAsyncCommand(RefreshAsync);

    public IMvxAsyncCommand<ProcedureItemViewModel> CmdNavigeToProcedure =>
        new MvxAsyncCommand<ProcedureItemViewModel>(DoNavigateToReportAsync);

    /// <summary>
    /// Completes at once and performs no navigation.
    /// </summary>
    public Task GoToMain()
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// Loads before subscribing so that message handlers, which search Procedures, never run
    /// against a null collection.
    /// </summary>
    public override async Task InitializeAsync()
    {
        await LoadFromLocalAsync();
        Subscribe();
    }

    /// <summary>
    /// Being async void, this override cannot be awaited by its caller. UpdatePendingReportsAsync
    /// catches its own exceptions, so nothing escapes from here.
    /// </summary>
    public override async void OnConnectionStateChanged(bool isConnected)
    {
        base.OnConnectionStateChanged(isConnected);
        HandleNoConnectionIconVisibility();
        await UpdatePendingReportsAsync();
    }

    /// <summary>
    /// Decides HasErrors for the ARCK and EBT items, which need line check sections, airports,
    /// bases and aircraft. A result passed in is used as given, and each omitted one is read
    /// locally. The first failure or empty set flags all of these items and stops the check. For
    /// example, sections present but no local aircraft ends with both items set to HasErrors =
    /// true.
    /// </summary>
    private async Task CheckProceduresWithLineCheckSections(
        WelsaLin.CrossCutting.ComponentModel.OperationResult<WelsaLin.Domain.LineCheck.ValueObject.LineCheckSections> lineCheckSectionsResult,
        WelsaLin.CrossCutting.ComponentModel.OperationResult<IEnumerable<WelsaLin.Domain.Common.ValueObject.Airport>>? airportsResult = null,
        WelsaLin.CrossCutting.ComponentModel.OperationResult<WelsaLin.Domain.Common.ValueObject.AirportBases>? basesResult = null,
        WelsaLin.CrossCutting.ComponentModel.OperationResult<IEnumerable<WelsaLin.Domain.Common.ValueObject.Aircraft>>? aircraftsResult = null)
    {
        // A deferred query over the current collection, re-enumerated by Any and by each ForEach
        // below.
        var procedures = _procedures.SelectMany(procedure => procedure)
            .Where(procedure => procedure.Code is "ARCK" or "EBT");

        // With neither code present in the list, there is nothing to flag and no local reads
        // happen.
        if (!procedures.Any())
        {
            return;
        }

        if (!lineCheckSectionsResult.IsSuccess || lineCheckSectionsResult.Data.IsEmpty)
        {
            procedures.ForEach(p => p.HasErrors = true);
            return;
        }

        // When a message supplied fresh airports they are used, otherwise the stored ones are
        // read.
        var safeAirportsResult = airportsResult ?? await _getAirportsFromLocal.ExecuteAsync();
        if (!safeAirportsResult.IsSuccess || safeAirportsResult.Data.IsNullOrEmpty())
        {
            procedures.ForEach(p => p.HasErrors = true);
            return;
        }

        var safeBasesResult = basesResult ?? await _getAirportBasesFromLocalApplicationService.ExecuteAsync();
        if (!safeBasesResult.IsSuccess || safeBasesResult.Data.IsEmpty)
        {
            procedures.ForEach(p => p.HasErrors = true);
            return;
        }

        var safeAircraftsResult = aircraftsResult ?? await _getAircraftsFromLocal.ExecuteAsync();

        if (!safeAircraftsResult.IsSuccess || safeAircraftsResult.Data.IsNullOrEmpty())
        {
            procedures.ForEach(p => p.HasErrors = true);
            return;
        }

        // Cleared only after all four sources are present and non-empty.
        procedures.ForEach(p => p.HasErrors = false);
    }

    /// <summary>
    /// The CARCK item needs its sections and airports. Sections come from the message, and airports
    /// come from the argument or local storage.
    /// </summary>
    private async Task CheckProceduresWithCabinAnnualRouteCheckSections(
        WelsaLin.CrossCutting.ComponentModel.OperationResult<IEnumerable<WelsaLin.Domain.CabinAnnualRouteCheck.ValueObject.Section>> carckSections,
        WelsaLin.CrossCutting.ComponentModel.OperationResult<IEnumerable<WelsaLin.Domain.Common.ValueObject.Airport>>? airportResult = null)
    {
        var targetProcedure = _procedures.SelectMany(p => p).FirstOrDefault(p => p.Code == "CARCK");

        if (targetProcedure == null)
            return;

        if (!carckSections.IsSuccess || carckSections.Data.IsNullOrEmpty())
        {
            targetProcedure.HasErrors = true;
            return;
        }

        var safeAirportResult = airportResult ?? await _getAirportsFromLocal.ExecuteAsync();
        if (!safeAirportResult.IsSuccess || safeAirportResult.Data.IsNullOrEmpty())
        {
            targetProcedure.HasErrors = true;
            return;
        }

        targetProcedure.HasErrors = false;
    }

    /// <summary>
    /// Same rule as CARCK, applied to the CCIC item and its sections.
    /// </summary>
    private async Task CheckProceduresWithCabinCrewImprovementCheckSections(
            WelsaLin.CrossCutting.ComponentModel.OperationResult<IEnumerable<WelsaLin.Domain.CabinCrewImprovementCheck.ValueObject.SectionCcic>> ccicSections,
            WelsaLin.CrossCutting.ComponentModel.OperationResult<IEnumerable<WelsaLin.Domain.Common.ValueObject.Airport>>? airportResult = null)
    {
        var targetProcedure = _procedures.SelectMany(p => p).FirstOrDefault(p => p.Code == "CCIC");

        if (targetProcedure == null)
            return;

        if (!ccicSections.IsSuccess || ccicSections.Data.IsNullOrEmpty())
        {
            targetProcedure.HasErrors = true;
            return;
        }

        var safeAirportResult = airportResult ?? await _getAirportsFromLocal.ExecuteAsync();
        if (!safeAirportResult.IsSuccess || safeAirportResult.Data.IsNullOrEmpty())
        {
            targetProcedure.HasErrors = true;
            return;
        }

        targetProcedure.HasErrors = false;
    }

    /// <summary>
    /// The Flight item needs questions, airports and configuration. Questions arrive as an
    /// argument, and configuration is always read locally, so one check covers a change to either
    /// source.
    /// </summary>
    private async Task CheckProceduresWithFlightReportCheckQuestionsAsync(
        WelsaLin.CrossCutting.ComponentModel.OperationResult<WelsaLin.Domain.FlightReport.ValueObject.Questions.FlightReportQuestions> questionsResult,
        WelsaLin.CrossCutting.ComponentModel.OperationResult<IEnumerable<WelsaLin.Domain.Common.ValueObject.Airport>>? airportsResult = null)
    {
        var targetProcedure = _procedures
            .SelectMany(p => p)
            .FirstOrDefault(p => p.Code == "Flight");

        if (targetProcedure == null)
            return;

        if (!questionsResult.IsSuccess || questionsResult.Data.IsEmpty)
        {
            targetProcedure.HasErrors = true;
            return;
        }

        var safeAirportsResult = airportsResult ?? await _getAirportsFromLocal.ExecuteAsync();

        if (!safeAirportsResult.IsSuccess || safeAirportsResult.Data.IsNullOrEmpty())
        {
            targetProcedure.HasErrors = true;
            return;
        }

        // Read locally because this path is triggered by new questions, not by new configuration.
        var configurationResult = await _getFlightReportConfigurationFromLocal.ExecuteAsync();

        if (!configurationResult.IsSuccess || configurationResult.Data.IsEmpty)
        {
            targetProcedure.HasErrors = true;
            return;
        }

        targetProcedure.HasErrors = false;
    }

    /// <summary>
    /// Mirror of the questions check, run when configuration changes. It receives configuration and
    /// reads questions locally, so both handlers reach the same verdict for the same stored data.
    /// </summary>
    private async Task CheckProceduresWithFlightReportCheckConfigurationAsync(
        WelsaLin.CrossCutting.ComponentModel.OperationResult<WelsaLin.Domain.FlightReport.ValueObject.FlightReportConfiguration> configurationResult,
        WelsaLin.CrossCutting.ComponentModel.OperationResult<IEnumerable<WelsaLin.Domain.Common.ValueObject.Airport>>? airportsResult = null)
    {
        var targetProcedure = _procedures
            .SelectMany(p => p)
            .FirstOrDefault(p => p.Code == "Flight");

        if (targetProcedure == null)
            return;

        if (!configurationResult.IsSuccess || configurationResult.Data.IsEmpty)
        {
            targetProcedure.HasErrors = true;
            return;
        }

        var safeAirportsResult = airportsResult ?? await _getAirportsFromLocal.ExecuteAsync();

        if (!safeAirportsResult.IsSuccess || safeAirportsResult.Data.IsNullOrEmpty())
        {
            targetProcedure.HasErrors = true;
            return;
        }

        var questionsResult = await _getFlightReportQuestionsFromLocal.ExecuteAsync();

        if (!questionsResult.IsSuccess || questionsResult.Data.IsEmpty)
        {
            targetProcedure.HasErrors = true;
            return;
        }

        targetProcedure.HasErrors = false;
    }

    /// <summary>
    /// Skipped during a refresh. The refresh path sets these flags itself and also publishes
    /// AirportBasesRefreshed, which would otherwise trigger a second, overlapping evaluation.
    /// </summary>
    private async Task CheckProceduresWithAirportBasesAsync(WelsaLin.CrossCutting.ComponentModel.OperationResult<WelsaLin.Domain.Common.ValueObject.AirportBases> basesResult)
    {
        if (IsRefreshing)
            return;

        // Bases only affect the line check items, so only that check is re-run, with current local
        // sections.
        var result = await _getLineCheckSectionsFromLocal.ExecuteAsync();
        await CheckProceduresWithLineCheckSections(result, basesResult: basesResult);
    }

    /// <summary>
    /// Airports feed all four procedure kinds, so every check is re-run with the new airports and
    /// with locally stored data for the rest. Like the bases and aircraft handlers, it is ignored
    /// while IsRefreshing is set.
    /// </summary>
    private async Task CheckProceduresWithAirportsAsync(WelsaLin.CrossCutting.ComponentModel.OperationResult<IEnumerable<WelsaLin.Domain.Common.ValueObject.Airport>> airportsResult)
    {
        if (IsRefreshing)
            return;

        var result = await _getLineCheckSectionsFromLocal.ExecuteAsync();
        await CheckProceduresWithLineCheckSections(result, airportsResult);

        var questionsResult = await _getFlightReportQuestionsFromLocal.ExecuteAsync();
        await CheckProceduresWithFlightReportCheckQuestionsAsync(questionsResult, airportsResult);

        var carckSections = await _getCarckSectionsFromLocal.ExecuteAsync();
        await CheckProceduresWithCabinAnnualRouteCheckSections(carckSections, airportsResult);

        var ccicSections = await _getCcicSectionsFromLocal.ExecuteAsync();
        await CheckProceduresWithCabinCrewImprovementCheckSections(ccicSections, airportsResult);
    }

    /// <summary>
    /// Aircraft only affect ARCK and EBT, so only the line check evaluation is repeated.
    /// </summary>
    private async Task CheckProceduresWithAircraftAsync(WelsaLin.CrossCutting.ComponentModel.OperationResult<IEnumerable<WelsaLin.Domain.Common.ValueObject.Aircraft>> aircraftResult)
    {
        if (IsRefreshing)
            return;

        var result = await _getLineCheckSectionsFromLocal.ExecuteAsync();
        await CheckProceduresWithLineCheckSections(result, aircraftsResult: aircraftResult);
    }

    /// <summary>
    /// Only items with ConnectionRequired get their HasConnection flag updated. Other items keep
    /// whatever value they have.
    /// </summary>
    private void HandleNoConnectionIconVisibility()
    {
        Procedures
            .SelectMany(pg => pg)
            .Where(p => p.ConnectionRequired)
            .ToList()
            .ForEach(procedureItem => procedureItem.HasConnection = ConnectionService.IsConnected());
    }

    /// <summary>
    /// Registers ten message handlers. Each key and generic type here must match its Unsubscribe
    /// call exactly, or the handler stays attached after disposal.
    /// </summary>
    private void Subscribe()
    {

        // Any change to the report history triggers a recount of pending reports.
        _messaging.Subscribe<string>(this, "UpdateHistoryCount", async (s) => await UpdatePendingReportsAsync());

        // New permissions change which procedures exist, so the whole list is rebuilt and
        // re-evaluated from local data.
        _messaging.Subscribe<string>(this, "PermissionsRefreshed", async (s) => await LoadFromLocalAsync());

        // The bases handler, like the airports and aircraft handlers, ignores the message while a
        // refresh is running.
        _messaging.Subscribe<string, WelsaLin.CrossCutting.ComponentModel.OperationResult<WelsaLin.Domain.Common.ValueObject.AirportBases>>(
            this,
            "AirportBasesRefreshed",
            async (key, result) =>
            {
                await CheckProceduresWithAirportBasesAsync(result);
            });

        // Fresh line check sections are checked directly against local airports, bases and
        // aircraft. There is no IsRefreshing guard here.
        _messaging.Subscribe<string, WelsaLin.CrossCutting.ComponentModel.OperationResult<WelsaLin.Domain.LineCheck.ValueObject.LineCheckSections>>(
           this,
           "LineCheckSectionsRefreshed",
           async (key, result) =>
           {
               await CheckProceduresWithLineCheckSections(result);
           });

        // Fresh questions arrive here. Configuration and airports are still read from local
        // storage.
        _messaging.Subscribe<string, WelsaLin.CrossCutting.ComponentModel.OperationResult<WelsaLin.Domain.FlightReport.ValueObject.Questions.FlightReportQuestions>>(
            this,
            "FlightReportQuestionsRefreshed",
            async (key, result) =>
            {
                await CheckProceduresWithFlightReportCheckQuestionsAsync(result);
            });

        _messaging.Subscribe<string, WelsaLin.CrossCutting.ComponentModel.OperationResult<WelsaLin.Domain.FlightReport.ValueObject.FlightReportConfiguration>>(
            this,
            "FlightReportConfigurationRefreshed",
            async (key, result) =>
            {
                await CheckProceduresWithFlightReportCheckConfigurationAsync(result);
            });

        _messaging.Subscribe<string, WelsaLin.CrossCutting.ComponentModel.OperationResult<IEnumerable<WelsaLin.Domain.Common.ValueObject.Airport>>>(
            this,
            "AirportsRefreshed",
            async (key, result) =>
            {
                await CheckProceduresWithAirportsAsync(result);
            });

        _messaging.Subscribe<string, WelsaLin.CrossCutting.ComponentModel.OperationResult<IEnumerable<WelsaLin.Domain.Common.ValueObject.Aircraft>>>(
            this,
            "AircraftsRefreshed",
            async (key, result) =>
            {
                await CheckProceduresWithAircraftAsync(result);
            });


        // The CARCK and CCIC handlers run with no IsRefreshing guard and read airports locally.
        _messaging.Subscribe<string, WelsaLin.CrossCutting.ComponentModel.OperationResult<IEnumerable<WelsaLin.Domain.CabinAnnualRouteCheck.ValueObject.Section>>>(
             this,
             "CabinAnnualRouteCheckRefreshed",
             async (key, result) =>
             {
                 await CheckProceduresWithCabinAnnualRouteCheckSections(result);
             });

        _messaging.Subscribe<string, WelsaLin.CrossCutting.ComponentModel.OperationResult<IEnumerable<WelsaLin.Domain.CabinCrewImprovementCheck.ValueObject.SectionCcic>>>(
            this,
            "CabinCrewImprovementCheckRefreshed",
            async (key, result) =>
            {
                await CheckProceduresWithCabinCrewImprovementCheckSections(result);
            });
    }

    /// <summary>
    /// Removes the same ten subscriptions with the same keys and payload types used in Subscribe.
    /// </summary>
    private void Unsubscribe()
    {
        _messaging.Unsubscribe<string>(this, "UpdateHistoryCount");
        _messaging.Unsubscribe<string>(this, "PermissionsRefreshed");
        _messaging.Unsubscribe<string, WelsaLin.CrossCutting.ComponentModel.OperationResult<WelsaLin.Domain.LineCheck.ValueObject.LineCheckSections>>(this, "LineCheckSectionsRefreshed");
        _messaging.Unsubscribe<string, WelsaLin.CrossCutting.ComponentModel.OperationResult<WelsaLin.Domain.FlightReport.ValueObject.Questions.FlightReportQuestions>>(this, "FlightReportQuestionsRefreshed");
        _messaging.Unsubscribe<string, WelsaLin.CrossCutting.ComponentModel.OperationResult<WelsaLin.Domain.Common.ValueObject.AirportBases>>(this, "AirportBasesRefreshed");
        _messaging.Unsubscribe<string, WelsaLin.CrossCutting.ComponentModel.OperationResult<WelsaLin.Domain.FlightReport.ValueObject.FlightReportConfiguration>>(this, "FlightReportConfigurationRefreshed");
        _messaging.Unsubscribe<string, WelsaLin.CrossCutting.ComponentModel.OperationResult<IEnumerable<WelsaLin.Domain.Common.ValueObject.Airport>>>(this, "AirportsRefreshed");
        _messaging.Unsubscribe<string, WelsaLin.CrossCutting.ComponentModel.OperationResult<IEnumerable<WelsaLin.Domain.Common.ValueObject.Aircraft>>>(this, "AircraftsRefreshed");
        _messaging.Unsubscribe<string, WelsaLin.CrossCutting.ComponentModel.OperationResult<IEnumerable<WelsaLin.Domain.CabinAnnualRouteCheck.ValueObject.Section>>>(this, "CabinAnnualRouteCheckRefreshed");
        _messaging.Unsubscribe<string, WelsaLin.CrossCutting.ComponentModel.OperationResult<IEnumerable<WelsaLin.Domain.CabinCrewImprovementCheck.ValueObject.SectionCcic>>>(this, "CabinCrewImprovementCheckRefreshed");
    }

    /// <summary>
    /// Adds two counts read one after the other. Any failure in either read leaves the previous
    /// PendingReportsCount unchanged and is routed to ProcessException.
    /// </summary>
    private async Task UpdatePendingReportsAsync()
    {
        try
        {
            var reportsCount = await _managementReportInstance.GetPendingReportsCountAsync();
            var pendingReportsCount = await _pendingReport.GetPendingReportsCountAsync();

            // The two stores are summed, for example 4 report instances and 1 pending report give
            // 5.
            PendingReportsCount = reportsCount + pendingReportsCount;
        }
        catch (Exception ex)
        {
            this.ProcessException(ex);
        }
    }

    /// <summary>
    /// IsRefreshing is raised for the whole refresh so that the bases, airports and aircraft
    /// message handlers stand aside while this path re-evaluates flags.
    /// </summary>
    private async Task RefreshAsync()
    {
        IsRefreshing = true;

        // With no connection, no API call is made, and the flag is still reset below.
        var connectionResult = await CheckConnection(false, true, true);
        if (connectionResult)
        {
            // GetDataFromApiAsync catches its own exceptions, so execution always reaches the
            // reset of IsRefreshing.
            await GetDataFromApiAsync();
        }

        IsRefreshing = false;
    }

    /// <summary>
    /// Refresh path: flagged items show a busy state, the API is asked only for data behind flagged
    /// items, then the list is rebuilt from local permissions while each item keeps the flag it
    /// ended with.
    /// </summary>
    private async Task GetDataFromApiAsync()
    {
        try
        {
            // Only items that currently have errors show a busy indicator, because only they will
            // be rechecked.
            Procedures
                .SelectMany(p => p)
                .Where(p => p.HasErrors)
                .ForEach(p => p.IsBusy = true);

            // Captured before any await, so it reflects the flags as they were when the refresh
            // started.
            var hasErrors = Procedures
                .SelectMany(p => p)
                .Any(p => p.HasErrors);

            // Permissions are still read from local storage on a refresh. Only reference data is
            // fetched from the API.
            var procedures = await _getProceduresPermissionsFromLocal.ExecuteAsync();

            // When no item is flagged, the API is not contacted and the list is simply rebuilt.
            if (hasErrors)
            {
                await HandleErrorVisibilityWithApiData();
            }

            var newProcedures = procedures.Select(r => ProcedureMapper.ToModel(r))
                .GroupBy(r => r.ProcedureTypeTitle)
                .Select(gr => new ObservableGroupCollection<string, ProcedureItemViewModel>(
                    gr.Key, gr))
                .ToMvxObservableCollection();

            // Copies each old item's HasErrors onto the new item with the same Code. For example,
            // an ARCK item flagged true by the API check stays flagged on the new ARCK item.
            // IsTrue turns the nullable lookup result into the flag.
            newProcedures
                .SelectMany(p => p)
                 .ForEach(p => p.HasErrors = (Procedures
                 .SelectMany(c => c)
                 .FirstOrDefault(c => c.Code == p.Code)?.HasErrors)
                 .IsTrue());

            // Swapped in after the flags are copied, so the view receives the finished list in one
            // property change.
            Procedures = newProcedures;

            // New items need their connection state set again because they were built fresh by the
            // mapper.
            HandleNoConnectionIconVisibility();
        }
        catch (Exception ex)
        {
            this.ProcessException(ex);
            // On failure the busy indicator is cleared on whatever list is current, because the
            // rebuild that would replace the items did not happen.
            Procedures?
                .SelectMany(p => p)
                .ForEach(p => p.IsBusy = false);
        }
    }

    /// <summary>
    /// IsBusy brackets the local load. GetDataFromLocalAsync catches its own exceptions, so the
    /// flag is always reset.
    /// </summary>
    private async Task LoadFromLocalAsync()
    {
        IsBusy = true;
        await GetDataFromLocalAsync();
        IsBusy = false;
    }

    /// <summary>
    /// Local path: rebuilds the list from stored permissions, evaluates every error flag against
    /// local data, then sets connection icons.
    /// </summary>
    private async Task GetDataFromLocalAsync()
    {
        try
        {
            var procedures = await _getProceduresPermissionsFromLocal.ExecuteAsync();

            // GroupBy keeps groups in the order their titles first appear in the permissions, and
            // items within a group keep their source order.
            Procedures = procedures.Select(r => ProcedureMapper.ToModel(r))
                .GroupBy(r => r.ProcedureTypeTitle)
                .Select(gr => new ObservableGroupCollection<string, ProcedureItemViewModel>(
                    gr.Key, gr))
                .ToMvxObservableCollection();

            // Must run after Procedures is assigned, because each check looks its items up in the
            // new collection.
            await HandleErrorVisibilityWithLocalData();

            HandleNoConnectionIconVisibility();
        }
        catch (Exception ex)
        {
            this.ProcessException(ex);
        }
    }

    /// <summary>
    /// Runs in two phases. The three shared lookups (airports, bases, aircraft) run in parallel
    /// first, then the procedure checks that depend on them run in parallel.
    /// </summary>
    private async Task HandleErrorVisibilityWithApiData()
    {
        WelsaLin.CrossCutting.ComponentModel.OperationResult<IEnumerable<WelsaLin.Domain.Common.ValueObject.Airport>> airportsResult = null;
        WelsaLin.CrossCutting.ComponentModel.OperationResult<WelsaLin.Domain.Common.ValueObject.AirportBases> airportBasesResult = null;
        WelsaLin.CrossCutting.ComponentModel.OperationResult<IEnumerable<WelsaLin.Domain.Common.ValueObject.Aircraft>> aircraftsResult = null;

        // WhenAll awaits the ContinueWith tasks, not the lookups themselves, so the three locals
        // are assigned before the second phase reads them.
        await Task.WhenAll(
            HandleAirportErrorWithApiData()
            .ContinueWith(r => airportsResult = r.Result),

            HandleAirportBaseErrorWithApiData()
            .ContinueWith(r => airportBasesResult = r.Result),

            HandleAircraftErrorWithApiData()
            .ContinueWith(r => aircraftsResult = r.Result));

        // Only ARCK/EBT, Flight and CARCK are rechecked here. The CCIC flag comes through from the
        // previous list by the Code copy in GetDataFromApiAsync.
        await Task.WhenAll(
            HandleLineCheckSectionsErrorVisibilityWithApiData(airportsResult, airportBasesResult, aircraftsResult),
            HandleFlightReportQuestionsErrorVisibilityWithApiData(airportsResult),
            HandleCarckSectionsErrorVisibilityWithApiData(airportsResult));
    }

    /// <summary>
    /// Prefers non-empty local bases and calls the API only when local data is missing, failed or
    /// empty. A successful API result is published so other subscribers can react to it.
    /// </summary>
    private async Task<WelsaLin.CrossCutting.ComponentModel.OperationResult<WelsaLin.Domain.Common.ValueObject.AirportBases>> HandleAirportBaseErrorWithApiData()
    {
        var localResult = await _getAirportBasesFromLocalApplicationService.ExecuteAsync();
        if (localResult.IsSuccess && localResult?.Data != null && !localResult.Data.IsEmpty)
        {
            return localResult;
        }

        var apiResult = await _getAirportBasesFromApiAndSaveLocalApplicationService.ExecuteAsync();
        if (apiResult.IsSuccess)
        {
            // During a refresh, this view model's own bases handler returns at once because
            // IsRefreshing is set.
            _messaging.Send("AirportBasesRefreshed", "AirportBasesRefreshed", apiResult);
        }

        return apiResult;
    }

    /// <summary>
    /// Same local-first rule for airports. Emptiness is tested with Any here, because the data is a
    /// plain sequence.
    /// </summary>
    private async Task<WelsaLin.CrossCutting.ComponentModel.OperationResult<IEnumerable<WelsaLin.Domain.Common.ValueObject.Airport>>> HandleAirportErrorWithApiData()
    {
        var localResult = await _getAirportsFromLocal.ExecuteAsync();
        if (localResult.IsSuccess && localResult?.Data != null && localResult.Data.Any())
        {
            return localResult;
        }

        var apiResult = await _getAirportsFromApi.ExecuteAsync();
        if (apiResult.IsSuccess)
        {
            _messaging.Send("AirportsRefreshed", "AirportsRefreshed", apiResult);
        }

        return apiResult;
    }

    /// <summary>
    /// Same local-first rule for aircraft. On success it publishes AircraftsRefreshed, which this
    /// view model ignores while refreshing.
    /// </summary>
    private async Task<WelsaLin.CrossCutting.ComponentModel.OperationResult<IEnumerable<WelsaLin.Domain.Common.ValueObject.Aircraft>>> HandleAircraftErrorWithApiData()
    {
        var localResult = await _getAircraftsFromLocal.ExecuteAsync();
        if (localResult.IsSuccess && localResult?.Data != null && localResult.Data.Any())
        {
            return localResult;
        }

        var apiResult = await _getAircraftsFromApi.ExecuteAsync();
        if (apiResult.IsSuccess)
        {
            _messaging.Send("AircraftsRefreshed", "AircraftsRefreshed", apiResult);
        }

        return apiResult;
    }

    /// <summary>
    /// API-side line check evaluation for ARCK and EBT. It acts only when at least one of them is
    /// flagged, needs airports, bases and aircraft, and then asks the API for the sections.
    /// </summary>
    private async Task HandleLineCheckSectionsErrorVisibilityWithApiData(
        WelsaLin.CrossCutting.ComponentModel.OperationResult<IEnumerable<WelsaLin.Domain.Common.ValueObject.Airport>> airportsResult,
        WelsaLin.CrossCutting.ComponentModel.OperationResult<WelsaLin.Domain.Common.ValueObject.AirportBases> airportBasesResult,
        WelsaLin.CrossCutting.ComponentModel.OperationResult<IEnumerable<WelsaLin.Domain.Common.ValueObject.Aircraft>> aircraftsResult)
    {
        var targetProcedures = Procedures.SelectMany(pg => pg).Where(f => f.Code is "ARCK" or "EBT").ToList();

        if (!targetProcedures.Any())
        {
            return;
        }

        // If none of the target items is flagged, their state is left as it is and no API call is
        // made.
        if (targetProcedures.TrueForAll(procedureItem => !procedureItem.HasErrors))
        {
            return;
        }

        // Any missing lookup keeps or sets the flag on both items and skips the sections request.
        if (!airportsResult.IsSuccess || airportsResult.Data.IsNullOrEmpty())
        {
            targetProcedures.ForEach(procedureItem => procedureItem.HasErrors = true);
            return;
        }

        if (!airportBasesResult.IsSuccess || airportBasesResult.Data == null || airportBasesResult.Data.IsEmpty)
        {
            targetProcedures.ForEach(procedureItem => procedureItem.HasErrors = true);
            return;
        }

        if (!aircraftsResult.IsSuccess || aircraftsResult.Data.IsNullOrEmpty())
        {
            targetProcedures.ForEach(procedureItem => procedureItem.HasErrors = true);
            return;
        }

        var apiMocSettingsResult = await _getLineCheckSectionsFromApi.ExecuteAsync();

        // The final verdict depends only on the API sections: a failure or an empty set keeps both
        // items flagged, and any data clears them.
        targetProcedures.ForEach(procedureItem => procedureItem.HasErrors = !apiMocSettingsResult.IsSuccess || apiMocSettingsResult.Data.IsEmpty);
    }

    /// <summary>
    /// API-side CARCK evaluation. It runs only when CARCK is flagged and airports are available,
    /// and then lets the API sections decide the flag.
    /// </summary>
    private async Task HandleCarckSectionsErrorVisibilityWithApiData(
        WelsaLin.CrossCutting.ComponentModel.OperationResult<IEnumerable<WelsaLin.Domain.Common.ValueObject.Airport>> airportsResult)

    {
        var targetProcedure = Procedures
                .SelectMany(pg => pg)
                .FirstOrDefault(f => f.Code == "CARCK");

        if (targetProcedure == null)
        {
            return;
        }

        if (!targetProcedure.HasErrors)
        {
            return;
        }

        if (!airportsResult.IsSuccess || airportsResult.Data == null || airportsResult.Data.IsNullOrEmpty())
        {
            targetProcedure.HasErrors = true;
            return;
        }

        var apiCarckSectionsResult = await _getCarckSectionsFromApi.ExecuteAsync();

        targetProcedure.HasErrors = !apiCarckSectionsResult.IsSuccess || apiCarckSectionsResult.Data.IsNullOrEmpty();
    }

    /// <summary>
    /// API-side Flight evaluation. Configuration is requested before questions, and a failed or
    /// empty configuration stops the check before the questions call.
    /// </summary>
    private async Task HandleFlightReportQuestionsErrorVisibilityWithApiData(
      WelsaLin.CrossCutting.ComponentModel.OperationResult<IEnumerable<WelsaLin.Domain.Common.ValueObject.Airport>> airportsResult)
    {
        var targetProcedure = Procedures
            .SelectMany(procedureGroup => procedureGroup)
            .FirstOrDefault(procedure => procedure.Code == "Flight");

        if (targetProcedure == null)
        {
            return;
        }

        if (!targetProcedure.HasErrors)
        {
            return;
        }

        if (!airportsResult.IsSuccess || airportsResult.Data.IsNullOrEmpty())
        {
            targetProcedure.HasErrors = true;
            return;
        }

        var configurationResult = await _getFlightReportConfigurationFromApi.ExecuteAsync();

        if (!configurationResult.IsSuccess || configurationResult.Data.IsEmpty)
        {
            targetProcedure.HasErrors = true;
            return;
        }

        var questionsResult = await _getFlightReportQuestionsFromApi.ExecuteAsync();

        // Clears the flag only when the API returned questions successfully and the set is not
        // empty.
        var apiErrorsResult = !questionsResult.IsSuccess || questionsResult.Data.IsEmpty;

        targetProcedure.HasErrors = apiErrorsResult;
    }

    /// <summary>
    /// Local counterpart of HandleErrorVisibilityWithApiData, with the same two phases but reading
    /// every lookup from storage and never contacting the API.
    /// </summary>
    private async Task HandleErrorVisibilityWithLocalData()
    {
        WelsaLin.CrossCutting.ComponentModel.OperationResult<IEnumerable<WelsaLin.Domain.Common.ValueObject.Airport>> airportsResult = null;
        WelsaLin.CrossCutting.ComponentModel.OperationResult<WelsaLin.Domain.Common.ValueObject.AirportBases> airportBasesResult = null;
        WelsaLin.CrossCutting.ComponentModel.OperationResult<IEnumerable<WelsaLin.Domain.Common.ValueObject.Aircraft>> aircraftsResult = null;

        await Task.WhenAll(
            _getAirportsFromLocal.ExecuteAsync()
            .ContinueWith(r => airportsResult = r.Result),

            _getAirportBasesFromLocalApplicationService.ExecuteAsync()
            .ContinueWith(r => airportBasesResult = r.Result),

            _getAircraftsFromLocal.ExecuteAsync()
            .ContinueWith(r => aircraftsResult = r.Result));

        // As with the API path, only ARCK/EBT, Flight and CARCK are evaluated, and CCIC is not
        // touched here.
        await Task.WhenAll(
            HandleLineCheckSectionsErrorVisibilityWithLocalData(airportsResult, airportBasesResult, aircraftsResult),
            HandleFlightReportQuestionsErrorVisibilityWithLocalData(airportsResult),
            HandleCarckSectionsErrorVisibilityWithLocalData(airportsResult));
    }

    /// <summary>
    /// Unlike the API variant, this has no "already flagged" guard, so it can clear flags as well
    /// as set them. The lookups are tested in the order airports, aircraft, bases, and any failure
    /// flags both items.
    /// </summary>
    private async Task HandleLineCheckSectionsErrorVisibilityWithLocalData(
        WelsaLin.CrossCutting.ComponentModel.OperationResult<IEnumerable<WelsaLin.Domain.Common.ValueObject.Airport>> airportsResult,
        WelsaLin.CrossCutting.ComponentModel.OperationResult<WelsaLin.Domain.Common.ValueObject.AirportBases> airportBasesResult,
        WelsaLin.CrossCutting.ComponentModel.OperationResult<IEnumerable<WelsaLin.Domain.Common.ValueObject.Aircraft>> aircraftsResult)
    {
        var targetProcedures = Procedures
            .SelectMany(procedureGroup => procedureGroup)
            .Where(procedure => procedure.Code == "ARCK" || procedure.Code == "EBT").ToList();

        if (!targetProcedures.Any())
        {
            return;
        }

        if (!airportsResult.IsSuccess || airportsResult.Data.IsNullOrEmpty())
        {
            targetProcedures.ForEach(procedureItem => procedureItem.HasErrors = true);
            return;
        }

        if (!aircraftsResult.IsSuccess || aircraftsResult.Data.IsNullOrEmpty())
        {
            targetProcedures.ForEach(procedureItem => procedureItem.HasErrors = true);
            return;
        }

        if (!airportBasesResult.IsSuccess || airportBasesResult.Data == null || airportBasesResult.Data.IsEmpty)
        {
            targetProcedures.ForEach(procedureItem => procedureItem.HasErrors = true);
            return;
        }

        var localResult = await _getLineCheckSectionsFromLocal.ExecuteAsync();

        // For example, all lookups present but stored sections empty gives HasErrors = true on
        // both ARCK and EBT.
        targetProcedures.ForEach(procedureItem => procedureItem.HasErrors = !localResult.IsSuccess || localResult.Data.IsEmpty);
    }

    /// <summary>
    /// Local CARCK evaluation: airports must be present, and then the stored sections decide the
    /// flag.
    /// </summary>
    private async Task HandleCarckSectionsErrorVisibilityWithLocalData(
                 WelsaLin.CrossCutting.ComponentModel.OperationResult<IEnumerable<WelsaLin.Domain.Common.ValueObject.Airport>> airportsResult)
    {
        var targetProcedure = Procedures
                .SelectMany(pg => pg)
                .FirstOrDefault(f => f.Code == "CARCK");

        if (targetProcedure == null)
        {
            return;
        }

        if (!airportsResult.IsSuccess || airportsResult.Data == null || airportsResult.Data.IsNullOrEmpty())
        {
            targetProcedure.HasErrors = true;
            return;
        }

        var localCarckSectionsResult = await _getCarckSectionsFromLocal.ExecuteAsync();

        targetProcedure.HasErrors = !localCarckSectionsResult.IsSuccess || localCarckSectionsResult.Data.IsNullOrEmpty();
    }

    /// <summary>
    /// Local Flight evaluation: airports, then stored configuration, then stored questions,
    /// stopping at the first missing one.
    /// </summary>
    private async Task HandleFlightReportQuestionsErrorVisibilityWithLocalData(
       WelsaLin.CrossCutting.ComponentModel.OperationResult<IEnumerable<WelsaLin.Domain.Common.ValueObject.Airport>> airportsResult)
    {
        var targetProcedure = Procedures
            .SelectMany(procedureGroup => procedureGroup)
            .FirstOrDefault(procedure => procedure.Code == "Flight");

        if (targetProcedure == null)
        {
            return;
        }

        if (!airportsResult.IsSuccess || airportsResult.Data.IsNullOrEmpty())
        {
            targetProcedure.HasErrors = true;
            return;
        }

        var configurationResult = await _getFlightReportConfigurationFromLocal.ExecuteAsync();

        if (!configurationResult.IsSuccess || configurationResult.Data.IsEmpty)
        {
            targetProcedure.HasErrors = true;
            return;
        }

        var questionsResult = await _getFlightReportQuestionsFromLocal.ExecuteAsync();

        var apiErrorsResult = !questionsResult.IsSuccess || questionsResult.Data.IsEmpty;

        targetProcedure.HasErrors = apiErrorsResult;
    }

    /// <summary>
    /// Passes a callback to the pending reports screen so it can trigger a recount here.
    /// </summary>
    private async Task NavigateToPendingReportsAsync()
    {
        await NavigationService.Navigate<PendingReportsViewModel, Action>(async () => await UpdatePendingReportsAsync());
    }

    /// <summary>
    /// Routes a tapped item by its Code. The busy, connection and error guards run first, and
    /// IsBusy is held for the whole navigation and reset in finally.
    /// </summary>
    private async Task DoNavigateToReportAsync(ProcedureItemViewModel report)
    {
        // Ignores the tap while a navigation is already in progress and a report has been set.
        if (IsBusy && Utils.Utils.ReportToDraw is not null)
        {
            return;
        }

        // Items that need a connection do nothing while offline. Their icon state is maintained by
        // HandleNoConnectionIconVisibility.
        if (report.ConnectionRequired && !ConnectionService.IsConnected())
        {
            return;
        }

        // Flagged items show an error snack instead of opening, because their required data is
        // missing.
        if (report.HasErrors)
        {
            SnackBarService.ShowSnack(AppResources.Procedures_Error, snackColor: Xamarin.Forms.Color.FromRgb(210, 70, 12));
            return;
        }

        try
        {
            IsBusy = true;
            if (report.Code == "ExcessActivity")
            {
                await NavigationService.Navigate<ExcessActivityReportViewModel>();
            }
            else if (report.Code == AppResources.MOCK_ID_SIM)
            {
                await NavigationService.Navigate<SimReportViewModel>();
            }
            else if (report.Code == "Simulator")
            {
                await NavigationService.Navigate<SimulatorReportViewModel>();
            }
            else if (report.Code == "CARCK")
            {
                await NavigationService.Navigate<CabinAnnualRouteCheckViewModel>();
            }
            else if (report.Code == "CCIC")
            {
                // For CCIC a stored draft is checked first. Only a successful, non-empty draft
                // leads to the continue-or-delete dialog.
                var draft = await _getDraft.Execute<List<CabinCrewImprovementCheckEvaluationModel>>();
                if (draft.IsSuccess && draft.Data.Any())
                {
                    // A Cancel response matches neither case, so the method returns without
                    // navigating and the draft stays.
                    var response = await ContinueWithDraftReportDialog<IEnumerable<CabinCrewImprovementCheckEvaluationModel>>();
                    switch (response)
                    {
                        case DrafDialogResponse.Continue:
                            await NavigationService.Navigate<CabinCrewImprovementCheckEvaluationViewModel, IEnumerable<CabinCrewImprovementCheckEvaluationModel>>(draft.Data);
                            break;
                        case DrafDialogResponse.Delete:
                            // The Delete response arrives after the dialog command has already
                            // removed the draft, so a fresh check is started.
                            await NavigationService.Navigate<CabinCrewImprovementCheckViewModel>();
                            break;
                    }
                    return;
                }

                await NavigationService.Navigate<CabinCrewImprovementCheckViewModel>();
                
            }
            else if (report.Code == "ARCK")
            {
                // An existing stored line check leads to a continue-or-reset choice. Otherwise the
                // role selector opens directly.
                var lineCheck = await _managementLineCheckReport.GetAsync();

                if (lineCheck != null)
                {
                    await ContinueOrResetLineCheckAsync();
                }
                else
                {
                    await NavigateToLineCheckAsync();
                }
            }
            else if (report.Code == "EBT")
            {
                // EBT follows the same flow as ARCK, using the separate new line check store and
                // screens.
                var lineCheck = await _managementNewLineCheckReport.GetAsync();

                if (lineCheck != null)
                {
                    await ContinueOrResetNewLineCheckAsync();
                }
                else
                {
                    await NavigateToNewLineCheckAsync();
                }
            }
            else if (report.Code == "Moc")
            {
                await NavigationService.Navigate<MocReportListViewModel>();
            }
            else if (report.Code == "AdditionalCrew")
            {
                await NavigationService.Navigate<AdditionalCrewListViewModel>();
            }
            else if (report.Code == "AdditionalCrewManagement")
            {
                await NavigationService.Navigate<AdditionalCrewManagementViewModel>();
            }
            else if (report.Code == "Flight")
            {
                await NavigationService.Navigate<FlightReportListViewModel>();
            }
            else if (report.Code == "HopOn")
            {
                await NavigationService.Navigate<HopViewModel>();
            }
            else if (report.Code == "Medic")
            {
                await NavigationService.Navigate<MedicalManagementViewModel>();
            }
            else
            {
                // Generic branch for any other Code. Reports are fetched again on every tap, and
                // reportIdToDraw is set only for Vibration, so other codes look up a report whose
                // Id is null.
                string reportIdToDraw = null;

                _rawReports = (await _managementReport.Get()).ToList();

                if (report.Code == "Vibration")
                {
                    // The customization receives the freshly fetched list before it is registered
                    // as the shared ReportCustom.
                    await _vibrationCustomization.GetFilteredReports(_rawReports);
                    reportIdToDraw = "Vibration";
                    Utils.Utils.ReportCustom = _vibrationCustomization;
                }

                var reportToDraw = _rawReports.FirstOrDefault((r) => r.Id == reportIdToDraw);

                if (reportToDraw != null)
                {
                    // Sections are loaded only when the report has none yet. Subreport-based
                    // reports load them with GetSectionsByMatch, and others with GetSections.
                    if (reportToDraw.Sections is null || !reportToDraw.Sections.Any())
                    {
                        if (reportToDraw.HasSubreports)
                        {
                            reportToDraw.Sections =
                                await _managementReport.GetSectionsByMatch(reportToDraw.Id);
                        }
                        else
                        {
                            reportToDraw.Sections =
                                await _managementReport.GetSections(reportToDraw.Id);
                        }
                    }
                }

                // The user and report are published on the static Utils holder, where
                // NavigateAsync later reads ReportToDraw.
                Utils.Utils.User = User;
                Utils.Utils.ReportToDraw = reportToDraw;

                // Filled only when nothing is set yet, so a customization already stored in
                // Utils.ReportCustom is kept.
                if (Utils.Utils.ReportCustom is null)
                {
                    Utils.Utils.ReportCustom = new CommonReportCustomization();
                }

                if (Utils.Utils.ReportCustom != null)
                {
                    // The customization receives the report, this view model and the report's
                    // navigation button text, and it handles the next step of navigation.
                    Utils.Utils.ReportCustom.OnNavigate(Utils.Utils.ReportToDraw, this, Utils.Utils.ReportToDraw.TextNavigationButton);
                }
                else
                {
                    await NavigateAsync();
                }

            }
        }
        catch (Exception ex)
        {
            this.ProcessException(ex);
        }
        finally
        {
            IsBusy = false;
        }
    }

    /// <summary>
    /// Asks for the line check role. Labels and commands are added in the same order, CP, FO, CPFO,
    /// so each label pairs with the command that opens the report for that role.
    /// </summary>
    private async Task NavigateToLineCheckAsync()
    {
        var options = new List<string>();
        options.Add(AppResources.Report_LC_TypeSelectorDialog_CP);
        options.Add(AppResources.Report_LC_TypeSelectorDialog_FO);
        options.Add(AppResources.Report_LC_TypeSelectorDialog_CPFO);
        var commands = new MvxObservableCollection<MvxAsyncCommand>();
        commands.Add(new MvxAsyncCommand(async () =>
        {
            await NavigationService.Navigate<LineCheckReportViewModel, KnownLineCheckRole>(KnownLineCheckRole.CP);
        }));
        commands.Add(new MvxAsyncCommand(async () =>
        {
            await NavigationService.Navigate<LineCheckReportViewModel, KnownLineCheckRole>(KnownLineCheckRole.FO);
        }));
        commands.Add(new MvxAsyncCommand(async () =>
        {
            await NavigationService.Navigate<LineCheckReportViewModel, KnownLineCheckRole>(KnownLineCheckRole.CPFO);
        }));
        await MessageService.ShowButtonsConfirmation(new ButtonsQuestionDialogParams(options, commands), AppResources.Report_LC_TypeSelectorDialog_Title, AppResources.Cancel, AppResources.Confirm, null);
    }

    /// <summary>
    /// Turns a button dialog into an awaitable answer. Reset deletes the draft of type T and then
    /// yields Delete, Continue yields Continue, and the dialog's cancel callback yields Cancel.
    /// </summary>
    private async Task<DrafDialogResponse> ContinueWithDraftReportDialog<T>()
    {
        // The TaskCompletionSource is completed by whichever dialog callback runs, and the method
        // awaits its Task.
        TaskCompletionSource<DrafDialogResponse> continueWithDraftReport = new();
        var options = new List<string>();
        options.Add(AppResources.Report_LC_ResetDialog_Reset);
        options.Add(AppResources.Report_LC_ResetDialog_Continue);
        var commands = new MvxObservableCollection<MvxAsyncCommand>();
        commands.Add(new MvxAsyncCommand(async () =>
        {
            // The draft is deleted before the result is set, so the caller's fresh-start
            // navigation never sees the old draft.
            await _deleteDraft.Execute<T>();
            continueWithDraftReport.SetResult(DrafDialogResponse.Delete);
        }));
        commands.Add(new MvxAsyncCommand(async () =>
        {
            continueWithDraftReport.SetResult(DrafDialogResponse.Continue);
        }));
        await MessageService.ShowButtonsConfirmation(new ButtonsQuestionDialogParams(options, commands), AppResources.Report_LC_ResetDialog_Title, AppResources.Cancel, AppResources.Confirm, () => continueWithDraftReport.SetResult(DrafDialogResponse.Cancel));

        return await continueWithDraftReport.Task;
    }

    /// <summary>
    /// Reset deletes every stored line check and then asks for a role again. Continue reopens the
    /// existing check without a role argument.
    /// </summary>
    private async Task ContinueOrResetLineCheckAsync()
    {
        var options = new List<string>();
        options.Add(AppResources.Report_LC_ResetDialog_Reset);
        options.Add(AppResources.Report_LC_ResetDialog_Continue);
        var commands = new MvxObservableCollection<MvxAsyncCommand>();
        commands.Add(new MvxAsyncCommand(async () =>
        {
            // Deletion comes before the role prompt so that the new check starts from an empty
            // store.
            await _managementLineCheckReport.DeleteAllAsync();
            await NavigateToLineCheckAsync();
        }));
        commands.Add(new MvxAsyncCommand(async () =>
        {
            await NavigationService.Navigate<LineCheckReportViewModel>();
        }));
        await MessageService.ShowButtonsConfirmation(new ButtonsQuestionDialogParams(options, commands), AppResources.Report_LC_ResetDialog_Title, AppResources.Cancel, AppResources.Confirm, null);
    }

    /// <summary>
    /// Same role selector as NavigateToLineCheckAsync, but it opens the new line check report
    /// screen.
    /// </summary>
    private async Task NavigateToNewLineCheckAsync()
    {
        var options = new List<string>();
        options.Add(AppResources.Report_LC_TypeSelectorDialog_CP);
        options.Add(AppResources.Report_LC_TypeSelectorDialog_FO);
        options.Add(AppResources.Report_LC_TypeSelectorDialog_CPFO);
        var commands = new MvxObservableCollection<MvxAsyncCommand>();
        commands.Add(new MvxAsyncCommand(async () =>
        {
            await NavigationService.Navigate<NewLineCheckReportViewModel, KnownLineCheckRole>(KnownLineCheckRole.CP);
        }));
        commands.Add(new MvxAsyncCommand(async () =>
        {
            await NavigationService.Navigate<NewLineCheckReportViewModel, KnownLineCheckRole>(KnownLineCheckRole.FO);
        }));
        commands.Add(new MvxAsyncCommand(async () =>
        {
            await NavigationService.Navigate<NewLineCheckReportViewModel, KnownLineCheckRole>(KnownLineCheckRole.CPFO);
        }));
        await MessageService.ShowButtonsConfirmation(new ButtonsQuestionDialogParams(options, commands), AppResources.Report_LC_TypeSelectorDialog_Title, AppResources.Cancel, AppResources.Confirm, null);
    }

    /// <summary>
    /// Same continue-or-reset flow as ContinueOrResetLineCheckAsync, working on the new line check
    /// store and screens.
    /// </summary>
    private async Task ContinueOrResetNewLineCheckAsync()
    {
        var options = new List<string>();
        options.Add(AppResources.Report_LC_ResetDialog_Reset);
        options.Add(AppResources.Report_LC_ResetDialog_Continue);
        var commands = new MvxObservableCollection<MvxAsyncCommand>();
        commands.Add(new MvxAsyncCommand(async () =>
        {
            await _managementNewLineCheckReport.DeleteAllAsync();
            await NavigateToNewLineCheckAsync();
        }));
        commands.Add(new MvxAsyncCommand(async () =>
        {
            await NavigationService.Navigate<NewLineCheckReportViewModel>();
        }));
        await MessageService.ShowButtonsConfirmation(new ButtonsQuestionDialogParams(options, commands), AppResources.Report_LC_ResetDialog_Title, AppResources.Cancel, AppResources.Confirm, null);
    }
}
