/*
 * Keeps a crew member's flight reports in local storage, merges them with the notify API, sends
 * their changed sections and retries pending ones on a timer. Every read goes through
 * GetFlightReportsByCurrentUserAsync, which filters the stored reports by the logged-in crew id,
 * so a report must carry OwnerCrewId to be seen again. UpdateFromApiAsync rebuilds local storage
 * from the server but keeps local reports that are pending or incompletely saved, attaching the
 * server copy to each as BackFlightReport. The periodic job sends each pending report, raises
 * one-time notifications for conflicts or delay-time errors, and once the configured time limit
 * after UpdateOn has passed, posts an error log and reverts or deletes the report.
 * BackFlightReport serves throughout as the server version that sections are restored from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Gardaria.Employee.Entities.DataModel.Users;
using Gardaria.Employee.Entities.Enums;
using Gardaria.Employee.Entities.Exceptions;
using Gardaria.Employee.Notify.Api.Entities.Request;
using Gardaria.Employee.Notify.Api.Entities.Request.FlightReport;
using Gardaria.Employee.Notify.BL.IManagement;
using Gardaria.Employee.Notify.Converter.IDtoConverter;
using Gardaria.Employee.Notify.DL.IRepository;
using Gardaria.Employee.Notify.Entities.DataModel.FlightReport;
using Gardaria.Employee.Notify.Entities.DataModel.FlightReport.Enum;
using Gardaria.Employee.Notify.Entities.Exceptions.FlightReport;
using Gardaria.Employee.Notify.Entities.Exceptions.FlightReport.Base;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services.IServices;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.FlightReport.Services;
using WelsaLin.Domain.FlightReport.ValueObject;
using Xamarin.Forms.Internals;

namespace Gardaria.Employee.Notify.BL.Management
{
    /// <summary>
    /// Scheduling comes from CronManagement; the three overrides near the end decide whether the
    /// job starts, what each tick does and when it stops.
    /// </summary>
    public class ManagementFlightReport : CronManagement, IManagementFlightReport
    {
        /// <summary>
        /// Deep-link base for a report's detail page; ShowNotificationAsync passes "?id=" plus
        /// ReportIdentity as a separate argument next to it.
        /// </summary>
        private const string FlightReportUriDetails = "gardariapeople://notify/flightreport/details/";
        private readonly IEMailService _eMailService;
        private readonly IDeviceInfoService _appInfoService;
        private readonly INotificationsService _notificationService;
        private readonly IMessagingCenterService _messaging;
        private readonly IFlightReportConverter _flightReportConverter;
        private readonly IFlightReportRepository _flightReportRepository;
        private readonly IFlightReportConfigurationRepository _flightReportConfigurationRepository;

        public ManagementFlightReport(IFlightReportConverter flightReportConverter,
            IFlightReportRepository flightReportRepository,
            INotificationsService notificationService,
            IDeviceInfoService appInfoService,
            IFlightReportConfigurationRepository reportConfigurationRepository,
            IMessagingCenterService messaging,
            ICronService cronService,
            IEMailService eMailService)
            : base(cronService)
        {
            _eMailService = eMailService;
            _messaging = messaging;
            _flightReportConverter = flightReportConverter;
            _flightReportRepository = flightReportRepository;
            _flightReportConfigurationRepository = reportConfigurationRepository;
            _notificationService = notificationService;
            _appInfoService = appInfoService;
        }

        /// <summary>
        /// For each section flagged SavedIncompleted (departure facility, arrival facility,
        /// departure delay), drops the local edit by restoring the server copy from
        /// BackFlightReport, or a fresh empty section when there is no server copy, then stores the
        /// report. Unflagged sections keep their edits.
        /// </summary>
        public FlightReport DeleteSavedIncompleted(FlightReport report)
        {
            if(report.FacilityDeparture.SavedIncompleted)
            {
                report.FacilityDeparture = report.BackFlightReport?.FacilityDeparture ?? new FlightReportFacility();
                if(report.BackFlightReport != null)
                {
                    // The back copy gets a clone rather than the same instance, so later edits to
                    // the report's section do not alter the kept server version.
                    report.BackFlightReport.FacilityDeparture = report.FacilityDeparture.Clone();
                }
            }
            if(report.FacilityArrival.SavedIncompleted)
            {
                report.FacilityArrival = report.BackFlightReport?.FacilityArrival ?? new FlightReportFacility();
                if(report.BackFlightReport != null)
                {
                    report.BackFlightReport.FacilityArrival = report.FacilityArrival.Clone();
                }
            }
            if(report.DepartureDelay.SavedIncompleted)
            {
                // Without a server copy the delay is rebuilt from the scheduled and actual
                // departure times.
                report.DepartureDelay = report.BackFlightReport?.DepartureDelay ?? new FlightReportDelay(report.ScheduledDateTimeOfDeparture, report.ActualTimeOfDeparture);
                // Set again so a delay restored from the server copy also carries the report's
                // current actual departure time.
                report.DepartureDelay.ActualTimeOfDeparture = report.ActualTimeOfDeparture;
                if(report.BackFlightReport != null)
                {
                    report.BackFlightReport.DepartureDelay = report.DepartureDelay.Clone();
                }
            }
            _flightReportRepository.InsertOrUpdate(report);
            return report;
        }

        public async Task DeleteAsync(FlightReport report)
        {
            await _flightReportRepository.Delete(report);
        }

        /// <summary>
        /// When online and fromDb is false, local storage is refreshed from the API first, and a
        /// failed refresh returns its errors rather than older local data. Offline or with fromDb
        /// true, only stored reports of the current user are returned.
        /// </summary>
        public async Task<OperationResult<IEnumerable<FlightReport>>> GetAsync(bool fromDb = false)
        {
            if(ConnectionService.IsConnected() && fromDb == false)
            {
                var operation = await UpdateFromApiAsync();
                if(operation.IsSuccess == false)
                {
                    return OperationResult<IEnumerable<FlightReport>>.Error(operation.Errors);
                }
            }
            return await GetFlightReportsByCurrentUserAsync();
        }

        public async Task<FlightReport> GetFromApiAsync(FlightReport flight)
        {
            // The server identifies a flight by these five fields; the local Id is not sent.
            var flightId = new FlightIdDto
                                   {
                                       FlightNumber = flight.FlightNumber,
                                       OperationDate = flight.OperationDate,
                                       Departure = flight.Departure,
                                       LegCode = flight.LegCode,
                                       Carrier = flight.Carrier,
                                   };
            var operation = await _apiCaller.ExecuteAsync(async token => await _apiNotify.GetFlightReportAsync(token, flightId));

            // Returns a new entity built from the response; the report passed in is not modified
            // here.
            return _flightReportConverter.ToEntity(operation.Data);
        }

        public async Task<FlightReport> GetFromLocalAsync(string id)
        {
            // Only the current user's reports are searched; returns null when nothing matches,
            // including when no user is logged in.
            return (await GetFlightReportsByCurrentUserAsync()).Data.FirstOrDefault(r => r.Id == id);
        }

        public async Task<FlightReport> GetFromLocalByReportIdentityAsync(string reportIdentity)
        {
            // Several stored reports can share a ReportIdentity; the one with the latest
            // LastUpdateUtc is returned.
            return (await GetFlightReportsByCurrentUserAsync()).Data.Where(r => r.ReportIdentity == reportIdentity).OrderByDescending(y => y.LastUpdateUtc).FirstOrDefault();
        }

        /// <summary>
        /// Rejects a report for a flight the user already has locally (by IsSameFlight) with
        /// DuplicateFlightReportException, then stamps the owner, stores it and makes sure the
        /// background send job is running.
        /// </summary>
        public async Task InsertAsync(FlightReport report)
        {
            var user = await GetUserAsync();
            if((await GetFlightReportsByCurrentUserAsync()).Data.Any(r => r.IsSameFlight(report)))
            {
                throw new DuplicateFlightReportException();
            }

            // Without this stamp the report would be filtered out of every per-user query.
            report.OwnerCrewId = user.CrewData.CrewId;
            await _flightReportRepository.InsertOrUpdate(report);
            StartCronIfNeededAndForget();
        }

        /// <summary>
        /// GetValidReportToSend strips sections with problems. If nothing is left to send, the
        /// report is only stored and the same object is returned; otherwise the rest goes to the
        /// API and a new entity built from the response, with the problem sections copied back from
        /// the local report, is stored and returned. SendInBackGroundAsync tells these two cases
        /// apart by reference. Any exception becomes an error result instead of propagating.
        /// </summary>
        public async Task<OperationResult<FlightReport>> SendAsync(FlightReport report)
        {
            EmployeeUser user;
            FlightReportAggregateDto request;
            FlightReport finalReportToUpdate;
            try
            {
                user = await GetUserAsync();
                var reportIgnoringSectionWithProblems = report.GetValidReportToSend();
                if(reportIgnoringSectionWithProblems.HasChanges == false)
                {
                    await UpdateAsync(report, user);
                    return OperationResult<FlightReport>.Success(report);
                }

                request = _flightReportConverter.ToRequest(reportIgnoringSectionWithProblems, user);

                var operation = await _apiCaller.ExecuteAsync(async token => await _apiNotify.SendFlightReportAsync(token, user.CrewData.CrewId, request));
                // A failed call throws only when it maps to a known flight report exception;
                // otherwise execution continues with the response data.
                if(operation.IsSuccess == false)
                {
                    var flightReportException = FlightReportException.GetCustomApiException(operation);
                    if(flightReportException != null)
                    {
                        throw flightReportException;
                    }
                }

                var sentReport = _flightReportConverter.ToEntity(operation.Data);
                // Kept from the local report because TrySendLogErrorWhenTimeExceedAsync measures
                // the send time limit from UpdateOn.
                sentReport.UpdateOn = report.UpdateOn;
                finalReportToUpdate = GetReportWithProblemSections(report, sentReport, reportIgnoringSectionWithProblems);

                await UpdateAsync(finalReportToUpdate, user);
            }
            catch(Exception ex)
            {
                return OperationResult<FlightReport>.Error(ex);
            }

            return OperationResult<FlightReport>.Success(finalReportToUpdate);
        }

        /// <summary>
        /// Returns Success(false) without sending when nothing is pending; otherwise mails every
        /// pending report, each converted to its API request and serialized to JSON with blank
        /// lines between them, and returns what the mail service reports.
        /// </summary>
        public async Task<OperationResult<bool>> SendPendingReportsByEmailAsync()
        {
            var getPendingFlightReportsOperation = await GetPendingReportsAsync();
            if(getPendingFlightReportsOperation.IsSuccess == false)
            {
                return OperationResult<bool>.Error(getPendingFlightReportsOperation.Errors);
            }

            var safePendingFlightReports = getPendingFlightReportsOperation.Data.ToList();
            if(safePendingFlightReports.Any() == false)
            {
                return OperationResult<bool>.Success(false);
            }

            var userOperation = await GetUserAsync();
            var user = userOperation;

            try
            {
                // The format arguments are the report name, the crew id and the literal "Logout".
                var subject = string.Format(AppResources.Report_SendByMail_GenericSubject, "FlightReport", user.CrewData.CrewId, "Logout");

                // Select is lazy, so conversion and serialization run at ToArray below, inside the
                // try, and their exceptions become an error result.
                var serializedRequests = safePendingFlightReports
                                                .Select(r => _flightReportConverter.ToRequest(r, user))
                                                .Select(JsonConvert.SerializeObject);

                var messageBody = string.Join(Environment.NewLine + Environment.NewLine, serializedRequests.ToArray());
                var sendByEMail = await _eMailService.ForceSendMailAsync("notifyInformesErroneos@mail.example", subject, messageBody);
                return OperationResult<bool>.Success(sendByEMail);
            }
            catch (Exception e)
            {
                return OperationResult<bool>.Error(e);
            }
        }

        /// <summary>
        /// Fetches the server copy, copies its departure times onto the report and its delay
        /// section, keeps it as BackFlightReport, links the last settled local version as
        /// OldFlightReport and runs conflict detection. Exceptions go to ProcessException and are
        /// not rethrown, so callers continue with the report as far as it got updated.
        /// </summary>
        public async Task TryToGetReportFromApiAndCheckIfHasConflictsAsync(FlightReport report)
        {
            try
            {
                var reportFromApi = await GetFromApiAsync(report);

                report.ActualTimeOfDeparture = reportFromApi.ActualTimeOfDeparture;
                report.ScheduledDateTimeOfDeparture = reportFromApi.ScheduledDateTimeOfDeparture;
                report.DepartureDelay.ActualTimeOfDeparture = reportFromApi.ActualTimeOfDeparture;
                report.DepartureDelay.ScheduledDateTimeOfDeparture = reportFromApi.ScheduledDateTimeOfDeparture;
                report.BackFlightReport = reportFromApi;

                await AssignOldReportIfNeededAsync(report);
                report.CheckConflicts();
            }
            catch (Exception ex)
            {
                await ProcessException(ex);
            }
        }

        /// <summary>
        /// Stamps the owner and links the previous settled version before storing; used for
        /// explicit saves, after sends and when notifications are raised.
        /// </summary>
        public async Task UpdateAsync(FlightReport report, EmployeeUser user)
        {
            report.OwnerCrewId = user.CrewData.CrewId;
            await AssignOldReportIfNeededAsync(report);
            await _flightReportRepository.InsertOrUpdate(report);
        }

        /// <summary>
        /// Zero minutes before the first check.
        /// </summary>
        protected override int MinutesToStart => 0;

        /// <summary>
        /// Five minutes between checks.
        /// </summary>
        protected override int MinutesToCheck => 5;

        /// <summary>
        /// ForEach takes an Action, so each async lambda runs without being awaited and CronAction
        /// returns before the sends finish.
        /// </summary>
        protected override async Task CronAction()
        {
            var operation = await GetPendingReportsAsync();
            operation.Data.ForEach(async report => await SendInBackGroundAsync(report));
        }

        /// <summary>
        /// The job stops once no pending report remains for the current user.
        /// </summary>
        protected override async Task<bool> CronBreakCondition()
        {
            var operation = await GetPendingReportsAsync();
            return operation.Data.Any() == false;
        }

        /// <summary>
        /// The job starts only when at least one pending report exists.
        /// </summary>
        protected override async Task<bool> HasToStartCron()
        {
            var operation = await GetPendingReportsAsync();
            return operation.Data.Any();
        }

        /// <summary>
        /// Builds the "send limit exceeded" notification: for a report already sent the message
        /// also lists its section changes, otherwise only the creation date. The
        /// "NotificationRecieved" message lets listeners refresh.
        /// </summary>
        private void SendLogErrorNotification(FlightReport report)
        {
            string title;
            string message;
            if(report.IsSent)
            {
                title = string.Format(AppResources.FlightReportDetail_Send_Limit_Exceed_Title, string.Format("{0}{1}", report.FlightNumber, report.LegCode));
                message = string.Format(AppResources.FlightReportDetail_Send_Limit_Exceed_Sections, report.CreatedOn.ToString("dd/MM/yyyy"), report.GetSectionChanges());
            }
            else
            {
                title = string.Format(AppResources.FlightReportDetail_Send_Limit_Exceed_Title, string.Format("{0}{1}", report.FlightNumber, report.LegCode));
                message = string.Format(AppResources.FlightReportDetail_Send_Limit_Exceed, report.CreatedOn.ToString("dd/MM/yyyy"));
            }

            _notificationService.Create(title, message, Owner.App, NotificationType.FlightReport);
            _messaging.Send(this, "NotificationRecieved");
        }

        /// <summary>
        /// Only a stored version that is neither pending nor incompletely saved counts as the
        /// previous version; otherwise OldFlightReport is left as it was.
        /// </summary>
        private async Task AssignOldReportIfNeededAsync(FlightReport report)
        {
            var oldReport = await GetFromLocalByReportIdentityAsync(report.ReportIdentity);
            if(oldReport != null && oldReport.IsPendingToSend == false && oldReport.SavedIncompleted == false)
            {
                report.OldFlightReport = oldReport;
            }
        }

        /// <summary>
        /// A failed configuration read yields FlightReportConfiguration.Empty, for which
        /// TrySendLogErrorWhenTimeExceedAsync never gives up on a report.
        /// </summary>
        private async Task<FlightReportConfiguration> GetConfigurationAsync()
        {
            var configurationOperation = await _flightReportConfigurationRepository.GetConfigurationFromLocalAsync();
            return configurationOperation.IsSuccess ? configurationOperation.Data : FlightReportConfiguration.Empty;
        }

        /// <summary>
        /// With no logged-in user an empty successful set is returned, so every lookup built on it
        /// finds nothing. Both branches return a success result.
        /// </summary>
        private async Task<OperationResult<IEnumerable<FlightReport>>> GetFlightReportsByCurrentUserAsync()
        {
            var user = await GetUserAsync();
            return user == null
                       ? OperationResult<IEnumerable<FlightReport>>.Success(Enumerable.Empty<FlightReport>())
                       : OperationResult<IEnumerable<FlightReport>>.Success((await _flightReportRepository.GetAll()).Where(r => r.OwnerCrewId == user.CrewData.CrewId));
        }

        /// <summary>
        /// Pending means IsPendingToSend; used by the cron checks, the mail export and background
        /// sending.
        /// </summary>
        private async Task<OperationResult<IEnumerable<FlightReport>>> GetPendingReportsAsync()
        {
            var reportsOperation = await GetFlightReportsByCurrentUserAsync();
            if(reportsOperation.IsSuccess == false)
            {
                return OperationResult<IEnumerable<FlightReport>>.Error(reportsOperation.Errors);
            }
            return OperationResult<IEnumerable<FlightReport>>.Success(reportsOperation.Data.Where(r => r.IsPendingToSend));
        }

        /// <summary>
        /// Wider than GetPendingReportsAsync: also includes incompletely saved reports, which
        /// UpdateFromApiAsync must not overwrite.
        /// </summary>
        private async Task<OperationResult<IEnumerable<FlightReport>>> GetPendingOrSavedIncompletedReportsAsync()
        {
            var reportsOperation = await GetFlightReportsByCurrentUserAsync();
            if(reportsOperation.IsSuccess == false)
            {
                return OperationResult<IEnumerable<FlightReport>>.Error(reportsOperation.Errors);
            }
            return OperationResult<IEnumerable<FlightReport>>.Success(reportsOperation.Data.Where(r => r.IsPendingToSend || r.SavedIncompleted));
        }

        /// <summary>
        /// Downloads all of the user's reports and replaces local storage with them. Server reports
        /// for flights that have a pending or incompletely saved local report are dropped and those
        /// local reports kept instead, with server times applied. Example: server returns flights A
        /// and B, local has pending B: the stored set becomes server A plus local B with server B
        /// as its BackFlightReport. Other local reports not returned by the server are not kept.
        /// </summary>
        private async Task<OperationResult<bool>> UpdateFromApiAsync()
        {
            var user = await GetUserAsync();

            var operation = await _apiCaller.ExecuteAsync(async token => await _apiNotify.GetFlightReportsAsync(token, user.CrewData.CrewId));
            if(operation.IsSuccess == false)
            {
                return OperationResult<bool>.Error(operation.Errors);
            }

            var reports = operation.Data;

            var entities = _flightReportConverter.ToEntity(reports).ToList();
            // Server entities carry no owner; the stamp makes them visible to per-user queries.
            entities.ForEach(r => r.OwnerCrewId = user.CrewData.CrewId);
            // Read before Reset so the previous local copies are still available for carrying over
            // delay informers below.
            var allLocalReportsOp = await GetFlightReportsByCurrentUserAsync();

            var pendingReportsOperation = await GetPendingOrSavedIncompletedReportsAsync();
            if(pendingReportsOperation.IsSuccess == false)
            {
                return OperationResult<bool>.Error(pendingReportsOperation.Errors);
            }

            var safePendingFlightReports = pendingReportsOperation.Data.ToList();

            var newEntities = entities.Where(r => safePendingFlightReports.Any(e => e.IsSameFlight(r)) == false).ToList();
            foreach(var newEntity in newEntities)
            {
                // The clone, taken before any further change, is the server version later sections
                // are restored from.
                newEntity.BackFlightReport = newEntity.Clone();

                var oldEntity = allLocalReportsOp.Data.FirstOrDefault(f => f.IsSameFlight(newEntity));
                // While the server has no actual departure time yet, the users who informed the
                // delay are kept from the previous local copy of the same flight.
                if(oldEntity != null && newEntity.DepartureDelay.IsAtdInformed == false)
                {
                    newEntity.DepartureDelay.UsersInformDelay = oldEntity.DepartureDelay.UsersInformDelay;
                }
            }

            // Local edits are kept, but departure times always follow the server so delay
            // calculations use current values.
            foreach(var pending in safePendingFlightReports)
            {
                var fp = entities.FirstOrDefault(e => e.IsSameFlight(pending));
                if(fp != null)
                {
                    pending.BackFlightReport = fp;
                    pending.ActualTimeOfDeparture = fp.ActualTimeOfDeparture;
                    pending.ScheduledDateTimeOfDeparture = fp.ScheduledDateTimeOfDeparture;
                    pending.DepartureDelay.ActualTimeOfDeparture = fp.ActualTimeOfDeparture;
                    pending.DepartureDelay.ScheduledDateTimeOfDeparture = fp.ScheduledDateTimeOfDeparture;
                }
            }

            newEntities.AddRange(safePendingFlightReports);
            try
            {
                // Reset replaces the stored set with newEntities; a storage error becomes an error
                // result.
                await _flightReportRepository.Reset(newEntities);
                return OperationResult<bool>.Success(true);
            }
            catch(Exception ex)
            {
                return OperationResult<bool>.Error(ex);
            }
        }

        /// <summary>
        /// Skipped offline. Refreshes the report against the server and checks conflicts, works out
        /// which one-time notifications are due, then sends. A failed send, an unsent report or an
        /// exception all go to SendLogErrorAndUpdateOrDeleteReportAsync, which acts only once the
        /// time limit has passed.
        /// </summary>
        private async Task SendInBackGroundAsync(FlightReport report)
        {
            if(ConnectionService.IsConnected() == false)
            {
                return;
            }

            var user = await GetUserAsync();
            try
            {
                await TryToGetReportFromApiAndCheckIfHasConflictsAsync(report);
                // Both checks set a flag on the report the first time they return true, so the
                // same notification is not raised on later ticks.
                var totalTimeNotification = HasSentTotalTimeNotification(report);
                var conflictsNotifications = HasSentConflictsNotification(report);

                var sendOperation = await SendAsync(report);
                if(sendOperation.IsSuccess == false)
                {
                    await SendLogErrorAndUpdateOrDeleteReportAsync(user, report, new Exception("Report with errors"));
                    return;
                }
                var handledReport = sendOperation.Data;

                // SendAsync returns the same object only when nothing was sent, and a new entity
                // after a successful send, so inequality means the report went out.
                var reportSentWithoutErrors = handledReport != report;
                await ShowNotificationAsync(handledReport, user, reportSentWithoutErrors, totalTimeNotification, conflictsNotifications);

                if(reportSentWithoutErrors || totalTimeNotification || conflictsNotifications)
                {
                    _messaging.Send(this, "NotificationRecieved");
                }

                if(reportSentWithoutErrors == false)
                {
                    await SendLogErrorAndUpdateOrDeleteReportAsync(user, report, new Exception("Report with errors"));
                }
            }
            catch(Exception ex)
            {
                await SendLogErrorAndUpdateOrDeleteReportAsync(user, report, ex);
            }
        }

        /// <summary>
        /// Returns false when offline or when posting the log fails, true once it is posted. For
        /// HttpClientApiException the response body, status code, request header and URL are
        /// logged; for other exceptions the message plus stack trace, code 1 and the literal
        /// "FlightReport" for header and URL.
        /// </summary>
        private async Task<bool> SendLogErrorAsync(Exception ex, EmployeeUser user, FlightReport report)
        {
            var httpClientException = ex as HttpClientApiException;
            if(ConnectionService.IsConnected() == false)
            {
                return false;
            }

            var errorsRequest = new LogErrorDto
                                    {
                                        ReportName = "FlightReport",
                                        Action = "POST",
                                        CrewId = user.CrewData.CrewId,
                                        AppVersion = _appInfoService.AppVersion,
                                        DateTimeOfError = DateTime.UtcNow,
                                        RequestBody = JsonConvert.SerializeObject(_flightReportConverter.ToRequest(report, user)),
                                        ResponseBody = httpClientException?.ResponseBody ?? ex.Message + ex.StackTrace,
                                        ResponseCode = httpClientException != null ? (int)httpClientException.StatusCode : 1,
                                        RequestHeader = httpClientException?.RequestHeader ?? "FlightReport",
                                        URL = httpClientException?.Url?.ToString() ?? "FlightReport",
                                    };
            try
            {
                await _apiCaller.ExecuteAsync(async token => { await _apiNotify.SendLogErrorAsync(errorsRequest, token); });
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Acts only when the time limit has passed and the error log was posted. A sent report
        /// with a server copy is reverted to that copy; any other report is deleted locally.
        /// </summary>
        private async Task SendLogErrorAndUpdateOrDeleteReportAsync(EmployeeUser user, FlightReport report, Exception e)
        {
            if(await TrySendLogErrorWhenTimeExceedAsync(e, user, report))
            {
                SendLogErrorNotification(report);
                if(report.IsSent)
                {
                    if(report.BackFlightReport == null)
                    {
                        await DeleteAsync(report);
                        _messaging.Send(this, "NotificationRecieved");
                    }
                    else
                    {
                        // The server copy takes the local report's Id so it is stored as that
                        // report.
                        report.BackFlightReport.Id = report.Id;
                        await UpdateAsync(report.BackFlightReport, user);
                    }
                }
                else
                {
                    await DeleteAsync(report);
                    _messaging.Send(this, "NotificationRecieved");
                }
            }
        }

        /// <summary>
        /// Raises at most one notification, in the order conflicts, delay-time error, sent
        /// confirmation. The first two also store the report, which keeps the notified flag set by
        /// the checks.
        /// </summary>
        private async Task ShowNotificationAsync(FlightReport report, EmployeeUser user, bool createNotification, bool totalTimeNotification, bool conflictsNotifications)
        {
            if(conflictsNotifications)
            {
                _notificationService.Create(
                    string.Format(AppResources.FlightReport_Conflict_Background_Push_Title, string.Format("{0}{1}", report.FlightNumber, report.LegCode)),
                    AppResources.FlightReport_Conflict_Background_Push_Message,
                    Owner.App,
                    NotificationType.FlightReport,
                    FlightReportUriDetails,
                    "?id=" + report.ReportIdentity);

                await UpdateAsync(report, user);
                return;
            }

            if(totalTimeNotification)
            {
                if(report.DepartureDelay.Status == FlightReportDelayStatusEnum.Error)
                {
                    _notificationService.Create(
                        string.Format(AppResources.FlightReport_Conflict_Background_Push_Title, string.Format("{0}{1}", report.FlightNumber, report.LegCode)),
                        AppResources.FlightReport_Conflict_Background_DelayTimeError_NoDelay,
                        Owner.App,
                        NotificationType.FlightReport,
                        FlightReportUriDetails,
                        "?id=" + report.ReportIdentity);
                    // With an Error delay status the delay section is reset before saving, so it
                    // must be entered again.
                    report.DepartureDelay.Reset();
                }
                else
                {
                    _notificationService.Create(
                        string.Format(AppResources.FlightReport_Conflict_Background_Push_Title, string.Format("{0}{1}", report.FlightNumber, report.LegCode)),
                        AppResources.FlightReport_Conflict_Background_DelayTimeError_Message,
                        Owner.App,
                        NotificationType.FlightReport,
                        FlightReportUriDetails,
                        "?id=" + report.ReportIdentity);
                }

                await UpdateAsync(report, user);
                return;
            }

            if(createNotification)
            {
                _notificationService.Create(
                    string.Format(AppResources.FlightReportDetail_Send_Limit_Exceed_Title, string.Format("{0}{1}", report.FlightNumber, report.LegCode)),
                    AppResources.FlightReport_Push_Sent_Background,
                    Owner.App,
                    NotificationType.FlightReport);
            }
        }

        /// <summary>
        /// Gives up only when the report has no conflicts, its delay status is not NoChange, a
        /// configuration exists and more than TimeLimitToSend has passed since UpdateOn, in UTC.
        /// Example: UpdateOn 10:00 with a two-hour limit returns false at 12:00 and posts the log
        /// at 12:01.
        /// </summary>
        private async Task<bool> TrySendLogErrorWhenTimeExceedAsync(Exception exception, EmployeeUser user, FlightReport report)
        {
            if(report.HasConflicts || report.DepartureDelay.Status == FlightReportDelayStatusEnum.NoChange)
            {
                return false;
            }
            var config = await GetConfigurationAsync();
            if(config.IsEmpty)
            {
                return false;
            }

            if(report.UpdateOn.Add(config.TimeLimitToSend) >= DateTime.UtcNow)
            {
                return false;
            }
            return await SendLogErrorAsync(exception, user, report);
        }

        /// <summary>
        /// BackFlightReport is the server response cloned before the swaps below, and the Id keeps
        /// the local identity. A section that had problems was stripped, so its HasChanges is false
        /// in the sent version and the local unsent section is put back; for example, with a faulty
        /// delay the facilities come from the server and the delay from the local report.
        /// </summary>
        private static FlightReport GetReportWithProblemSections(FlightReport report, FlightReport sentReport, FlightReport reportIgnoringSectionWithProblems)
        {
            sentReport.BackFlightReport = sentReport.Clone();
            sentReport.Id = report.Id;
            sentReport.DepartureDelay = reportIgnoringSectionWithProblems.DepartureDelay.HasChanges ? sentReport.DepartureDelay : report.DepartureDelay;
            sentReport.FacilityArrival = reportIgnoringSectionWithProblems.FacilityArrival.HasChanges ? sentReport.FacilityArrival : report.FacilityArrival;
            sentReport.FacilityDeparture = reportIgnoringSectionWithProblems.FacilityDeparture.HasChanges ? sentReport.FacilityDeparture : report.FacilityDeparture;
            return sentReport;
        }

        /// <summary>
        /// True only the first time an unapproved conflict is seen; sets ConflictsNotified so later
        /// calls return false.
        /// </summary>
        private static bool HasSentConflictsNotification(FlightReport report)
        {
            if(report.HasConflicts == false || report.ConflictsApprovedByUser)
            {
                return false;
            }
            if(report.ConflictsNotified)
            {
                return false;
            }
            report.ConflictsNotified = true;
            return true;
        }

        /// <summary>
        /// True once, when the actual departure time is known and the delay has changes that do not
        /// cover all the delay time; sets DelayTimeErrorNotified so later calls return false.
        /// </summary>
        private static bool HasSentTotalTimeNotification(FlightReport report)
        {
            if(report.DepartureDelay.IsAtdInformed == false)
            {
                return false;
            }
            if(report.DepartureDelay.HasChanges == false || report.DepartureDelay.IsAllTimeDeclared)
            {
                return false;
            }
            if(report.DelayTimeErrorNotified)
            {
                return false;
            }
            report.DelayTimeErrorNotified = true;
            return true;
        }
    }
}
