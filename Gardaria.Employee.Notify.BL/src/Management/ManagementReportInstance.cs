/*
 * Stores report instances and sends them to the notify API, keeping failed or offline sends in the
 * local repository for background retries. SendReportAsync is the interactive path: it saves an
 * open group, or sends the whole pending group of a closed one and turns failures into user-facing
 * messages. TrySendPendingReportsAsync, called from UpdateAsync, retries groups queued by
 * SaveReportForBackgroundSendAsync. SendReport makes the API call and, on an HTTP error, either
 * rethrows, mails the payload to a help desk, or discards the group; each outcome is written to
 * the report history. ForceToLastSendReportAsync changes the shared _forceLastSend and _maxTime
 * fields while its loop runs, so every other call on this instance sees the forced values
 * meanwhile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using MvvmCross.Logging;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Entities.DataModel.Users;
using Gardaria.Employee.Entities.Enums;
using Gardaria.Employee.Entities.Exceptions;

using Gardaria.Employee.BL.IManagement;

using Gardaria.Employee.Notify.Api.Entities.Request;
using Gardaria.Employee.Notify.Api.Entities.Request.Vibration_Request;
using Gardaria.Employee.Notify.Api.Entities.Response;
using Gardaria.Employee.Notify.BL.IManagement;
using Gardaria.Employee.Notify.Converter.IRequestConverter;
using Gardaria.Employee.Notify.DL.IRepository;
using Gardaria.Employee.Notify.Entities.DataModel;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services.IServices;

namespace Gardaria.Employee.Notify.BL.Management
{
    public class ManagementReportInstance : ManagementNotifyBase, IManagementReportInstance, IBackgroundUpdateService
    {
        private const string MoreThreeHours = "Más de 3 horas";
        private const string ExpandDown = "Ampliar baja";
        private const string NotifyUp = "Notificar alta";
        private const string Ok = "Ok";
        /// <summary>
        /// True only while ForceToLastSendReportAsync runs. SendReport then mails any report that
        /// fails with an HTTP error, and SendReportByMailAsync tags the subject and does not throw
        /// when the mail fails.
        /// </summary>
        private bool _forceLastSend;

        /// <summary>
        /// Window in minutes after CreationTime before a report counts as exceeded; 1440 minutes is
        /// 24 hours. A forced send sets it to 0.
        /// </summary>
        private double _maxTime = 1440;

        /// <summary>
        /// Dependencies come from the MvvmCross IoC container, so each of them must be registered
        /// before this class is constructed.
        /// </summary>
        public ManagementReportInstance()
        {
            _logger = MvvmCross.Mvx.IoCProvider.Resolve<ILoggerService>();
            _managementImages = MvvmCross.Mvx.IoCProvider.Resolve<IManagementImages>();
            _reportInstanceRepository = MvvmCross.Mvx.IoCProvider.Resolve<IReportInstanceRepository>();
            _reportInstanceConverter = MvvmCross.Mvx.IoCProvider.Resolve<IReportInstanceToDtoConverter>();
            _reportInstanceToMedicalConverter = MvvmCross.Mvx.IoCProvider.Resolve<IReportInstanceToMedicalConverter>();
            _notificationService = MvvmCross.Mvx.IoCProvider.Resolve<INotificationsService>();
            _translationService = MvvmCross.Mvx.IoCProvider.Resolve<ITranslationService>();
            _managementReport = MvvmCross.Mvx.IoCProvider.Resolve<IManagementReport>();
            _managementToken = MvvmCross.Mvx.IoCProvider.Resolve<IManagementToken>();
            _appInfoService = MvvmCross.Mvx.IoCProvider.Resolve<IDeviceInfoService>();

            _reportHistoryManagement = MvvmCross.Mvx.IoCProvider.Resolve<IManagementReportHistory>();
            _eMailService = MvvmCross.Mvx.IoCProvider.Resolve<IEMailService>();
            _messaging = MvvmCross.Mvx.IoCProvider.Resolve<IMessagingCenterService>();
        }

        /// <summary>
        /// True when the current UTC time is strictly later than CreationTime plus _maxTime
        /// minutes. Example: created at 08:00 UTC with 1440 gives true from just after 08:00 the
        /// next day; with _maxTime 0 any report created in the past gives true.
        /// </summary>
        private bool CheckIfSendingTimeHasBeenExceeded(ReportInstance report)
        {
            var anySentReport = false;
            var workingTime = report.CreationTime;

            if (DateTime.Compare(DateTime.UtcNow, workingTime.AddMinutes(_maxTime)) > 0)
            {
                anySentReport = true;
            }
            return anySentReport;
        }

        private const string HelpDeskEmail = "notifyInformesErroneos@helpdesk.example";
        private readonly ILoggerService _logger;
        private readonly IEMailService _eMailService;
        private readonly IManagementToken _managementToken;
        private readonly IDeviceInfoService _appInfoService;
        private readonly IManagementReport _managementReport;
        private readonly IManagementImages _managementImages;
        private readonly ITranslationService _translationService;
        private readonly INotificationsService _notificationService;
        private readonly IManagementReportHistory _reportHistoryManagement;
        private readonly IReportInstanceRepository _reportInstanceRepository;
        private readonly IReportInstanceToDtoConverter _reportInstanceConverter;
        private readonly IReportInstanceToMedicalConverter _reportInstanceToMedicalConverter;
        private readonly IMessagingCenterService _messaging;

        #region Public methods

        /// <summary>
        /// Gives the loaded instance a new GUID, so storing it inserts a copy rather than
        /// overwriting the row it was read from. A missing id throws instead of returning null.
        /// </summary>
        public async Task<ReportInstance> CloneAsync(string id, bool store = false)
        {
            var report = await _reportInstanceRepository.GetNotCompletedById(id);
            if (report != null)
            {
                report.Id = Guid.NewGuid().ToString();
                if (store)
                    await _reportInstanceRepository.InsertOrUpdate(report);
            }
            else
            {
                throw new Exception("Report not found!");
            }
            return report;
        }

        public async Task DeleteAllAsync()
        {
            await _reportInstanceRepository.DeleteAll().ConfigureAwait(false);
        }

        public async Task DeleteAsync(ReportInstance report)
        {
            await _reportInstanceRepository.Delete(report).ConfigureAwait(false);
        }

        /// <summary>
        /// Sends every pending report. Each failure is logged and the loop goes on, so one bad
        /// report does not block the rest.
        /// </summary>
        public async Task ForceToLastSendReportAsync()
        {
            _forceLastSend = true;
            // This setting is restored once the forced send ends.
            var previousMaxTime = _maxTime;
            // With a zero window, CheckIfSendingTimeHasBeenExceeded is true for every report, so
            // any HTTP failure goes to the mail path.
            _maxTime = 0;

            var hasReports = await (GetAllReportsAsync());

            foreach (var report in hasReports)
            {
                try
                {
                    // storeLocalDbOnFail is true, so a report that fails again goes back into the
                    // background queue instead of being lost.
                    await SendReportAsync(report, true, true);
                }
                catch (Exception ex)
                {
                    await _logger.SaveException(ex);
                }
            }

            _forceLastSend = false;
            _maxTime = previousMaxTime;
        }

        public async Task<IEnumerable<ReportInstance>> GetAllReportsAsync()
        {
            return (await _reportInstanceRepository.GetAllPendingReports().ConfigureAwait(false)).ToList();
        }

        public async Task<ReportInstance> GetNotCompletedByIdAsync(string id)
        {
            return await _reportInstanceRepository.GetNotCompletedById(id);
        }

        public async Task<ReportInstance> GetNotCompletedByReportIdAsync(string id)
        {
            return await _reportInstanceRepository.GetNotCompletedByReportId(id);
        }

        public async Task<List<ReportInstance>> GetPendingReportsByGroupIdAsync(string groupId, SendingStateEnum state, bool completed = true)
        {
            return await _reportInstanceRepository.GetPendingReportsByGroupId(groupId, state, completed);
        }

        /// <summary>
        /// Counts only the background pending reports, which can differ from what
        /// GetAllReportsAsync returns.
        /// </summary>
        public async Task<int> GetPendingReportsCountAsync()
        {
            var pendingReportsCount = await _reportInstanceRepository.GetBackgroundPendingReports().ConfigureAwait(false);
            return pendingReportsCount.Count;
        }

        public async Task SaveAsync(ReportInstance report)
        {
            await _reportInstanceRepository.InsertOrUpdate(report);
        }

        /// <summary>
        /// Queues the report for TrySendPendingReportsAsync. LastSendingTry set to MinValue puts it
        /// at the front of that method's ordering, and resetting CreationTime restarts the _maxTime
        /// window.
        /// </summary>
        public async Task SaveReportForBackgroundSendAsync(ReportInstance report)
        {
            report.LastSendingTry = DateTime.MinValue;
            report.CreationTime = DateTime.UtcNow;
            report.State = SendingStateEnum.Sending;
            report.IsBackgroundSend = true;
            report.Completed = true;
            await _reportInstanceRepository.InsertOrUpdate(report);
        }

        public async Task SendReportAsync(ReportInstance report, bool isGroupClosed = true, bool storeLocalDbOnFail = true)
        {
            // A group that is still open is only saved. Nothing is sent until it is closed.
            if (!isGroupClosed)
            {
                await SaveAsync(report).ConfigureAwait(false);
            }
            else
            {
                report.Completed = true;

                // Offline case: the badge count is refreshed and an exception is always thrown.
                // The report is queued first only when storeLocalDbOnFail is true.
                if (!await ConnectionService.IsApiNotifyVisible())
                {
                    NotifyPendingReportBadges();
                    if (!storeLocalDbOnFail)
                    {
                        throw new Exception("No existe conexión con internet para poder enviar el informe. El informe se ha almacenado para su posterior envio. Una vez enviado se le notificará.");
                    }

                    await SaveReportForBackgroundSendAsync(report);
                    await UpdateReportHistoryAsync(report.ReportId, report.GroupId, true, "Almacenado por estar sin conexión.").ConfigureAwait(false);

                    throw new Exception("No existe conexión con internet para poder enviar el informe. El informe se ha almacenado para su posterior envio. Una vez enviado se le notificará.");
                }
                else
                {
                    try
                    {
                        // The whole group of reports in Sending state for this GroupId is sent
                        // together. The passed report is used only when the group is empty.
                        var reportGroup = await GetPendingReportsByGroupIdAsync(report.GroupId, SendingStateEnum.Sending).ConfigureAwait(false);

                        if (reportGroup == null || !reportGroup.Any())
                        {
                            reportGroup.Add(report);
                        }

                        var user = await GetUserAsync();
                        await SendReport(reportGroup, user).ConfigureAwait(false);

                        foreach (var r in reportGroup)
                        {
                            await _reportInstanceRepository.Delete(r);
                        }
                        NotifyPendingReportBadges();
                    }
                    catch (Exception ex)
                    {
                        // The inner exception's message is preferred for the history entry,
                        // because wrapped exceptions usually carry the real cause there.
                        var msg = ex.Message;
                        if (ex.InnerException != null)
                            msg = ex.InnerException.Message;

                        if (storeLocalDbOnFail)
                        {
                            await SaveReportForBackgroundSendAsync(report);
                            await UpdateReportHistoryAsync(report.ReportId, report.GroupId, true, msg).ConfigureAwait(false);
                        }

                        switch (ex)
                        {
                            case HttpClientApiException exApi:
                                // Status codes 500 to 512 map to the service-unavailable text, any
                                // other code to the generic one. Example: 503 gives
                                // ServiceUnavailable and 404 gives Generic.
                                if (Convert.ToInt32(exApi.StatusCode) >= 500 && Convert.ToInt32(exApi.StatusCode) <= 512)
                                    throw new Exception(AppResources.Report_Sent_Error_ServiceUnavailable);
                                else
                                    throw new Exception(AppResources.Report_Sent_Error_Generic);

                            // SendReportByMailAsync raises this when the fallback mail could not
                            // be sent and was left for later.
                            case EMailException _:
                                throw new Exception(AppResources.Report_Sent_Error_ByEmailDeferred);

                            default:
                                throw new Exception(AppResources.Report_Sent_Error_Generic);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when there were completed pending reports and every group was sent
        /// without an exception. Any failure is recorded in the history and reported as false,
        /// never thrown.
        /// </summary>
        public async Task<bool> TrySendPendingReportsAsync()
        {
            if (!await ConnectionService.IsApiNotifyVisible())
                return false;

            var tokenError = false;
            ReportInstance current = null;
            List<ReportInstance> currentGroup = null;

            try
            {
                var hasReports = await _reportInstanceRepository.AnyBackgroundPendingReports().ConfigureAwait(false);
                // Returns early unless the repository reports pending entries and at least one of
                // them is completed.
                if (!hasReports.Key || hasReports.Value == null || !hasReports.Value.Any(c => c.Completed))
                    return false;

                // The token is fetched before anything is sent. tokenError lets the catch block
                // mark every pending history entry, since no group was attempted.
                try
                {
                    await _managementToken.GetTokenAsync().ConfigureAwait(false);
                }
                catch (Exception)
                {
                    tokenError = true;
                    throw;
                }

                // MaxTimeExceeded is set here on the in-memory items only; it is persisted later
                // only if a save happens.
                foreach (var item in hasReports.Value)
                {
                    if (CheckIfSendingTimeHasBeenExceeded(item))
                    {
                        item.MaxTimeExceeded = true;
                    }
                }

                // Sorted by oldest LastSendingTry, then stably by MaxTimeExceeded. Reports still
                // within the window (false) go first, and each part keeps the oldest-try order.
                var listReports = hasReports.Value.Where(o => o.IsBackgroundSend && o.Completed).OrderBy(o => o.LastSendingTry).Select(t => t).ToList();
                listReports = listReports.OrderBy(o => o.MaxTimeExceeded).ToList();
                var user = await base.GetUserAsync();

                foreach (var report in listReports)
                {
                    // current and currentGroup record what was being sent, so the catch block can
                    // stamp and record the failing report.
                    current = report;
                    currentGroup = await GetPendingReportsByGroupIdAsync(report.GroupId, SendingStateEnum.Sending).ConfigureAwait(false);
                    await SendReport(currentGroup, user).ConfigureAwait(false);
                }
                return true;
            }
            catch (Exception ex)
            {
                // Mark with error
                try
                {
                    if (current != null)
                    {
                        // Stamping LastSendingTry with the failure time moves this report behind
                        // others in the next run's ordering.
                        current.LastSendingTry = DateTime.UtcNow;
                        await SaveAsync(current);
                    }
                }
                catch (Exception ex2)
                {
                    await ProcessException(ex2);
                }

                string msg;

                // A WebException inside points to a network failure, so its message is used
                // together with a VPN hint.
                if (ex.InnerException is WebException)
                {
                    await ProcessException(ex.InnerException).ConfigureAwait(false);
                    msg = ex.InnerException.Message + ": VPN is working?";
                }
                else
                {
                    await ProcessException(ex).ConfigureAwait(false);
                    msg = ex.Message;
                }

                // Without a token no group was tried, so every pending history entry gets the
                // message. Otherwise only the failing group's entry gets it.
                if (tokenError)
                {
                    await UpdateAllReportHistoryPendingAsync(msg);
                }
                else if (currentGroup != null)
                {
                    await UpdateReportHistoryAsync(currentGroup.First().ReportId, currentGroup.First().GroupId, true, msg).ConfigureAwait(false);
                }

                return false;
            }
        }

        /// <summary>
        /// Background-update entry point. It runs only when a connection is present, and it logs
        /// exceptions rather than throwing them, so the update loop keeps going.
        /// </summary>
        public async Task UpdateAsync()
        {
            try
            {
                if (ConnectionService?.IsConnected() == true)
                {
                    var message = await TrySendPendingReportsAsync() ? "Reports sent at" : "No reports to be sent at";
                    Log.Info($"{message}: {DateTime.UtcNow:yyyy/MM/dd_HHmmss.fff} UTC");
                }
            }
            catch (Exception e)
            {
                _logger?.SaveException(e);
            }
        }

        #endregion Public methods

        #region Private methods

        /// <summary>
        /// A blank path short-circuits to an empty string without calling the image service.
        /// </summary>
        private Task<string> CheckAndSendFiles(string file, string token)
        {
            if (string.IsNullOrWhiteSpace(file))
                return Task.FromResult(string.Empty);

            return _managementImages.SaveImage(file, token);
        }

        /// <summary>
        /// Called after a send, or after queueing while offline, so that subscribers to
        /// UpdateHistoryCount can refresh pending counts.
        /// </summary>
        private void NotifyPendingReportBadges()
        {
            _messaging.Send("UpdateHistoryCount", "UpdateHistoryCount");
        }

        /// <summary>
        /// An "Ok" status in any letter case marks the instance Sent. Any other status leaves it in
        /// Sending so it is retried, and the result is persisted in both cases.
        /// </summary>
        private async Task CheckStatusAsync(MedicalReportsStatusDto result, ReportInstance reportInstance)
        {
            reportInstance.State = result.Status.Equals(Ok, StringComparison.CurrentCultureIgnoreCase)
                                   ? SendingStateEnum.Sent :
                                   SendingStateEnum.Sending;
            await _reportInstanceRepository.InsertOrUpdate(reportInstance).ConfigureAwait(false);
        }

        /// <summary>
        /// Builds the error log from the request and response captured in the exception. _apiCaller
        /// supplies the token for the call.
        /// </summary>
        private async Task SendLogErrorAsync(HttpClientApiException e, EmployeeUser user)
        {
            await _apiCaller.ExecuteAsync(async (token) =>
            {
                await _apiNotify.SendLogErrorsAsync(new LogErrorsRequest
                {
                    Action = "POST",
                    CrewId = user.CrewData.CrewId,
                    AppVersion = _appInfoService.AppVersion,
                    DateTimeOfError = DateTime.UtcNow,
                    RequestBody = e.Json,
                    ResponseBody = e.ResponseBody,
                    ResponseCode = (int)e.StatusCode,
                    RequestHeader = e.RequestHeader,
                    URL = e.Url.ToString()
                }, token);
            });
        }

        /// <summary>
        /// Only a single-report group whose ReportId is "Vibration" calls the API. Another single
        /// report is treated as sent without a call, and a group of several reports is neither sent
        /// nor cleaned up.
        /// </summary>
        private async Task SendReport(List<ReportInstance> reportGroup, EmployeeUser user, bool createUserNotification = true, bool deleteOnSent = true)
        {
            try
            {
                var reportSent = true;

                // reportSent false skips the deletion, the user notification and the history
                // update below.
                if (reportGroup.Count > 1)
                {
                    reportSent = false; // Avoid notification
                }
                else
                {
                    var report = reportGroup.First();
                    if (report.ReportId == "Vibration")
                    {
                        var requestVibration = _reportInstanceConverter.GetReportRequest<VibrationReportRequest>(report);
                        requestVibration.CrewId = user.CrewData.CrewId;
                        await _apiCaller.ExecuteAsync(async (string token) => await _apiNotify.SendVibrationReportAsync(requestVibration, token)).ConfigureAwait(false);
                    }
                }

                if (reportSent)
                {
                    if (deleteOnSent)
                        foreach (var r in reportGroup)
                            await DeleteAsync(r);

                    if (createUserNotification)
                    {
                        var report = await _managementReport.GetById(reportGroup.First().ReportId).ConfigureAwait(false);
                        var notificationTitle = _translationService.Translate(report.TitleResource);
                        _notificationService.Create(notificationTitle, $"Hola {user.CrewData?.FullName}. El informe se ha notificado correctamente a Gardaria con fecha {DateTime.Now:dd/MM/yyyy HH:mm}. Gracias."
                                                                            , Owner.Os, NotificationType.ReportNotification);
                    }

                    await UpdateReportHistoryAsync(reportGroup.First().ReportId, reportGroup.First().GroupId, false, "Enviado").ConfigureAwait(false);
                }
            }
            catch (HttpClientApiException ex)
            {
                // Only the first report of the group is used for the error handling.
                var reportToSend = reportGroup.First();

                // Mail path: the window has passed, an earlier mail was deferred, or a forced send
                // is running.
                if (CheckIfSendingTimeHasBeenExceeded(reportToSend)
                    || reportToSend.DeferredEmailSending
                    || _forceLastSend)
                {
                    // The mail reason is set only once and persisted, so later retries keep the
                    // first subject.
                    if (string.IsNullOrEmpty(reportToSend.ReasonSendByEMail))
                    {
                        reportToSend.ReasonSendByEMail = AppResources.Report_SendByMail_SubjectExceededTime;
                        await UpdateReportStateAsync(reportToSend).ConfigureAwait(false);
                    }
                    await SendReportByMailAsync(reportToSend, ex.Json, user, (int)ex.StatusCode);
                }
                else
                {
                    // Server errors (500, 503) and 401 count as transient. The history stays
                    // pending, the log is sent, and the exception is rethrown so callers queue the
                    // report or stamp its retry time.
                    if (ex.StatusCode == HttpStatusCode.InternalServerError ||
                        ex.StatusCode == HttpStatusCode.ServiceUnavailable ||
                        ex.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        await UpdateReportHistoryAsync(reportToSend.ReportId, reportToSend.GroupId, true, $"Error comunicación ({ex.StatusCode})").ConfigureAwait(false);
                        await SendLogErrorAsync(ex, user);
                        throw;
                    }

                    // Any other HTTP error, such as 400, is treated as a model error. The group is
                    // dropped, the user is told, and the payload is mailed to the help desk.
                    if (deleteOnSent)
                        foreach (var r in reportGroup)
                            await DeleteAsync(r);

                    await SendLogErrorAsync(ex, user);

                    if (createUserNotification)
                    {
                        var report = await _managementReport.GetById(reportGroup.First().ReportId).ConfigureAwait(false);
                        var notificationTitle = _translationService.Translate(report.TitleResource);
                        _notificationService.Create(notificationTitle, $"Se produjo un error, enviar a \"Reporte de errores\".", Owner.Os, NotificationType.ReportNotification);
                    }

                    await SendReportByMailAsync(reportToSend, ex.Json, user, (int)ex.StatusCode);
                    await UpdateReportHistoryAsync(reportGroup.First().ReportId, reportGroup.First().GroupId, false, $"Error de modelo '{ex.ResponseBody}'").ConfigureAwait(false);
                }
            }
            catch (Exception ex)
            {
                // Send log on HttpClientApiException
                try
                {
                    if (ex is HttpClientApiException excep)
                        await SendLogErrorAsync(excep, user);
                }
                catch (Exception) { /* Already managed */ }

                // Records the unexpected error as pending, then rethrows so the caller can decide
                // whether to queue the report.
                await UpdateReportHistoryAsync(reportGroup.First().ReportId, reportGroup.First().GroupId, true, $"Error no esperado '{ex.Message}'").ConfigureAwait(false);
                throw;
            }
        }

        private async Task SendReportByMailAsync(ReportInstance report, string json, EmployeeUser user, int errorCode)
        {
            // The subject format gets ReportId as {0}, CrewId as {1} and the HTTP status as {2};
            // the stored reason is used over the generic subject when present.
            var emailSubject = string.Format(!string.IsNullOrEmpty(report.ReasonSendByEMail) ? report.ReasonSendByEMail : AppResources.Report_SendByMail_GenericSubject, report.ReportId, user.CrewData.CrewId, errorCode);


            if (_forceLastSend)
                emailSubject += "(INACTIVE USER)";

            // If the mail fails, DeferredEmailSending is persisted, which sends the next retry
            // straight to the mail path through the check in SendReport.
            if (!await _eMailService.SendMailAsync(HelpDeskEmail, emailSubject, json))
            {
                report.DeferredEmailSending = true;
                await UpdateReportStateAsync(report).ConfigureAwait(false);

                // During a forced send no exception is raised, so execution goes on to the history
                // update and the deletion below.
                if (!_forceLastSend)
                {
                    throw new EMailException(AppResources.Report_SendByMail_Deferred);
                }
            }

            await UpdateReportHistoryAsync(report.ReportId, report.GroupId, false, AppResources.Report_SendByMail_Success).ConfigureAwait(false);
            await DeleteAsync(report);
        }

        private async Task UpdateAllReportHistoryPendingAsync(string msg)
        {
            await _reportHistoryManagement.UpdatePendingWithMsg(msg).ConfigureAwait(false);
        }

        /// <summary>
        /// reportTypeId is used only to look up the translated title. reportId becomes the history
        /// Id, and callers pass GroupId there, giving one history row per group.
        /// </summary>
        private async Task UpdateReportHistoryAsync(string reportTypeId, string reportId, bool isPending, string msg)
        {
            var report = await _managementReport.GetById(reportTypeId).ConfigureAwait(false);

            await _reportHistoryManagement.InsertOrUpdate(new ReportHistory
            {
                Id = reportId,
                IsPending = isPending,
                LastUpdateUtc = DateTime.UtcNow,
                Name = _translationService.Translate(report.TitleResource),
                Description = msg
            }).ConfigureAwait(false);
        }

        private async Task UpdateReportStateAsync(ReportInstance report)
        {
            await _reportInstanceRepository.InsertOrUpdate(report);
        }

        #endregion Private methods
    }
}
