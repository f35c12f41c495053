/*
 * Delivers queued reports to the notify API and, when delivery keeps failing, mails them to a help
 * desk address instead. SendReportAsync uploads a report's unsent files, posts the serialized
 * report by its type, and deletes it from the pending repository on success. On any failure it
 * stores the report again, records an event and hands off to HandleFailedSendingAsync. That
 * handler logs the error remotely, marks the history entry as pending, and then either mails the
 * report (forced send, age over 24 hours, or a rejecting HTTP status) or rethrows so the report
 * waits for a later pass. SendPendingReportsAsync, which UpdateAsync runs as a background update,
 * walks every stored report and only logs per-report failures.
 */
namespace Gardaria.Employee.Notify.BL.Management
{
    using MvvmCross;
    using System;
    using System.Linq;
    using System.Net;
    using System.Threading.Tasks;
    using Gardaria.Employee.Entities.DataModel.Base;
    using Gardaria.Employee.Entities.Exceptions;
    using Gardaria.Employee.Notify.BL.IManagement;
    using Gardaria.Employee.Notify.Entities.DataModel;
    using Gardaria.Employee.Notify.Api.Entities.Request;
    using Gardaria.Employee.Services.IServices;
    using Gardaria.Employee.Notify.DL.IRepository;
    using Gardaria.Employee.Services;
    using Gardaria.Employee.Entities.Enums;
    using Gardaria.Employee.Entities.DataModel;
    using Gardaria.Employee.Entities.DataModel.Users;
    using Gardaria.Employee.DL.IRepository;
    using Gardaria.Employee.Notify.Resources;

    public class ManagementPendingReport : ManagementNotifyBase, IManagementPendingReport, IBackgroundUpdateService
    {
        private const string HelpDeskEmail = "failedreports@helpdesk.example";
        /// <summary>
        /// Age limit of 1440 minutes; a report older than this that still fails is mailed instead
        /// of waiting for another retry.
        /// </summary>
        private const double MaxTime = 24 * 60; // 24 hours in minutes
        /// <summary>
        /// Event names written to the report event repository, one for each outcome of a send or
        /// mail attempt.
        /// </summary>
        private const string SavedEvent = "Saved";
        private const string ErrorEvent = "Error";
        private const string ForceSendEvent = "Force send mail";
        private const string LimitHouresEvent = "24h mail";
        private const string EmailSentEvent = "Email sent";
        private const string EmailSendingCancelEvent = "Email sending cancelled";

        private readonly IManagementImages _managementImages;
        private readonly IMessagingCenterService _messaging;
        private readonly IManagementReportHistory _reportHistoryManagement;
        private readonly IPendingReportRepository _pendingReportRepository;
        private readonly ITranslationService _translationService;
        private readonly INotificationsService _notificationService;
        private readonly IDeviceInfoService _appInfoService;
        private readonly IEMailService _eMailService;
        private readonly IReportEventRepository _reportsEventRepository;

        public ManagementPendingReport(IManagementImages managementImages,
                                       IManagementReportHistory reportHistoryManagement,
                                       IPendingReportRepository pendingReportRepository,
                                       ITranslationService translationService,
                                       INotificationsService notificationService,
                                       IDeviceInfoService appInfoService,
                                       IEMailService eMailService,
                                       IReportEventRepository reportsEventRepository,
                                       IMessagingCenterService messaging)
        {
            _managementImages = managementImages;
            _messaging = messaging;
            _reportHistoryManagement = reportHistoryManagement;
            _pendingReportRepository = pendingReportRepository;
            _translationService = translationService;
            _notificationService = notificationService;
            _appInfoService = appInfoService;
            _eMailService = eMailService;
            _reportsEventRepository = reportsEventRepository;
        }

        /// <summary>
        /// Sends one report; lastSend forces the mail fallback on failure whatever the report's age
        /// or error status. Lost connection is turned into an exception so it takes the same
        /// failure path as an API error.
        /// </summary>
        public async Task SendReportAsync(PendingReport report, bool lastSend = false)
        {
            Exception exception = null;
            string message;

            try
            {
                if (await ConnectionService.IsApiNotifyVisible())
                {
                    // Files are uploaded one at a time and flagged Sended right after each upload,
                    // so a retry with this same report object skips files that already went
                    // through.
                    if (report.FilesPendingToSend.Any(f => !f.Sended))
                    {
                        var listFilesPending = new System.Collections.Generic.List<PendingFile>();
                        listFilesPending.AddRange(report.FilesPendingToSend.Where(f => !f.Sended));

                        foreach (var file in listFilesPending)
                        {
                            // Each upload runs through _apiCaller, which supplies the cancellation
                            // token passed to the image save.
                            await _apiCaller.ExecuteAsync(async token =>
                            {
                                return await _managementImages.SaveImage(file.File, token, file.Key);
                            }).ConfigureAwait(false);
                            file.Sended = true;
                        }
                    }

                    // A report type without a matching case posts nothing and still goes on to the
                    // delete below.
                    switch (report.ReportType)
                    {
                        case Entities.Enums.ReportEnum.SIM:
                            await _apiCaller.ExecuteAsync(async token =>
                                await _apiNotify.SendSimReportAsync(report.SerializedReport, token)
                            );
                            break;
                        case Entities.Enums.ReportEnum.LineCheckReport:
                            await _apiCaller.ExecuteAsync(async token =>
                                await _apiNotify.SendLineCheckReportAsync(report.SerializedReport, token)
                            );
                            break;
                        case Entities.Enums.ReportEnum.ExcessActivityReport:
                            await _apiCaller.ExecuteAsync(async token =>
                                await _apiNotify.SendExcessActivityReportAsync(report.SerializedReport, token)
                            );
                            break;
                    }

                    // Deletion only happens after the post returned; if it or the notification
                    // throws, the catch below sends the report down the failure path, where it is
                    // inserted again.
                    await _pendingReportRepository.Delete(report);
                    _notificationService.Create
                                        (
                                            report.ReportTitle, 
                                            string.Format(AppResources.Report_Sent_Notification, DateTime.Now.ToString("dd/MM/yyyy HH:mm")), 
                                            Owner.Employee, 
                                            NotificationType.Notify, 
                                            null, 
                                            null
                                        );
                    message = AppResources.Report_Sent;
                }
                else
                {
                    // The history message stays "saved" while the exception drives the failure
                    // path. With no connection the remote log is skipped, and unless lastSend or
                    // the 24-hour limit applies, this exception is rethrown to the caller.
                    exception = new Exception(AppResources.Report_No_Connection);
                    message = AppResources.Report_Saved;
                }
            }
            catch (Exception ex)
            {
                exception = ex;
                // Any exception from an upload, the post, the delete or the notification becomes
                // the failure reason shown in history.
                message = ex.Message;
            }

            if (exception == null)
            {
                // Success: record the event and mark the history entry as no longer pending.
                await _reportsEventRepository.Insert(new ReportsEvent(DateTime.Now, SavedEvent, null, report.SerializedReport));
                await UpdateReportHistoryAsync(report.ReportTitle, report.Id, false, message);
            }
            else
            {
                await _reportsEventRepository.Insert(new ReportsEvent(DateTime.Now, ErrorEvent, exception, report.SerializedReport));
                // The report is stored again before handling so it stays queued even when the
                // handler rethrows; the mail path deletes it if the mail goes out.
                await _pendingReportRepository.Insert(report);
                await HandleFailedSendingAsync(exception, report, lastSend, message);
            }
        }

        /// <summary>
        /// Returns true when at least one report left the queue during this pass; for example, 3
        /// stored before and 1 after gives true. A failure on one report is only logged, so the
        /// remaining reports are still tried.
        /// </summary>
        public async Task<bool> SendPendingReportsAsync(bool lastSend = false)
        {
            var pendingReports = await _pendingReportRepository.GetAll().ConfigureAwait(false);

            foreach (var report in pendingReports)
            {
                try
                {
                    await SendReportAsync(report, lastSend);
                }
                catch (Exception ex)
                {
                    Log.Log(MvvmCross.Logging.MvxLogLevel.Debug, () => ex.Message);
                }
            }
            // The store is read again rather than successes being counted, because reports leave
            // the queue both through API delivery and through the mail fallback.
            var list = await _pendingReportRepository.GetAll();

            return list.Count < pendingReports.Count;
        }

        public async Task<int> GetPendingReportsCountAsync()
        {
            var result = await _pendingReportRepository.GetAll();
            return result.Count;
        }

        /// <summary>
        /// Writes the history row keyed by report id; isPending tells whether the report still
        /// awaits delivery, and the title is translated before it is stored.
        /// </summary>
        private async Task UpdateReportHistoryAsync(string reportTitle, string reportId, bool isPending, string msg)
        {
            await _reportHistoryManagement.InsertOrUpdate(new ReportHistory()
            {
                Id = reportId,
                IsPending = isPending,
                LastUpdateUtc = DateTime.UtcNow,
                Name = _translationService.Translate(reportTitle),
                Description = msg
            });
        }

        /// <summary>
        /// Failures of the remote log are caught so they never replace the original error. Branch
        /// order matters: a forced send wins over the age check, which wins over the HTTP status
        /// check, and anything that is not mailed is rethrown.
        /// </summary>
        private async Task HandleFailedSendingAsync(Exception exception, PendingReport report, bool lastSend, string message)
        {
            var ex = exception as HttpClientApiException;
            try
            {
                if (ex != null)
                {
                    await SendLogErrorAsync(ex);
                }
                else
                {
                    await SendLogErrorAsync(exception, report);
                }
            }
            catch (Exception logEx)
            {
                Log.Log(MvvmCross.Logging.MvxLogLevel.Debug, () => logEx.Message);
            }

            await UpdateReportHistoryAsync(report.ReportTitle, report.Id, true, message);

            if (lastSend)
            {
                await _reportsEventRepository.Insert(new ReportsEvent(DateTime.Now, ForceSendEvent, exception, report.SerializedReport));

                var serializedReport = report.SerializedReport;
                var user = await GetUserAsync();
                // The error code is the event name followed by the HTTP status name, or only the
                // event name when the failure was not an HTTP error.
                await SendEmailAsync(report, serializedReport, user, ForceSendEvent + (ex?.StatusCode.ToString() ?? string.Empty), AppResources.Report_SendByMail_SubjectExceededTime);
            }
            else if (DateTime.UtcNow > report.CreatedAt.AddMinutes(MaxTime))
            {
                // Reached when the report was created more than 1440 minutes ago in UTC; for
                // example, created at 09:00 yesterday and failing at 09:01 today.
                await _reportsEventRepository.Insert(new ReportsEvent(DateTime.Now, LimitHouresEvent, exception, report.SerializedReport));

                var serializedReport = report.SerializedReport;
                var user = await GetUserAsync();
                // A null status concatenates as empty text, so a non-HTTP error gives only its
                // message, while a 404 gives "404" followed by the message.
                await SendEmailAsync(report, serializedReport, user, ((int?)ex?.StatusCode) + exception.Message, AppResources.Report_SendByMail_SubjectExceededTime);
            }
            else if (ex is HttpClientApiException apiException)
            {
                // Internal server error, service unavailable and unauthorized are rethrown so the
                // report stays queued for a later pass; any other status sends the report by mail.
                if (apiException.StatusCode == HttpStatusCode.InternalServerError || apiException.StatusCode == HttpStatusCode.ServiceUnavailable || apiException.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw ex;
                }

                var serializedReport = report.SerializedReport;
                var user = await GetUserAsync();
                await SendEmailAsync(report, serializedReport, user, ((int)apiException.StatusCode) + exception.Message, AppResources.Report_SendByMail_GenericSubject);
            }
            else
            {
                // A non-HTTP failure under the age limit is rethrown, which leaves the report
                // queued.
                throw exception;
            }
        }

        /// <summary>
        /// Mails the serialized report with its files. Only a true result from the mail service
        /// removes the report from the queue; otherwise the history says it will be sent later and
        /// the report stays pending.
        /// </summary>
        private async Task SendEmailAsync(PendingReport report, string serializedReport, EmployeeUser user, string errorCode, string reason)
        {
            var subject = string.Format(AppResources.Report_SendByMail_GenericSubject, report.ReportTitle, user.CrewData.CrewId, errorCode, reason);

            if (await _eMailService.SendMailAsync(
                        HelpDeskEmail,
                        subject,
                        serializedReport,
                        report.FilesPendingToSend))
            {
                await UpdateReportHistoryAsync(report.ReportTitle, report.Id, false, AppResources.Report_SendByMail_Success);
                await _reportsEventRepository.Insert(new ReportsEvent(DateTime.Now, EmailSentEvent, null, report.SerializedReport));

                await _pendingReportRepository.Delete(report);
            }
            else
            {
                await _reportsEventRepository.Insert(new ReportsEvent(DateTime.Now, EmailSendingCancelEvent, null, report.SerializedReport));

                await UpdateReportHistoryAsync(report.ReportTitle, report.Id, true, AppResources.Report_SendByMail_After);
            }
        }

        /// <summary>
        /// Posts the failed request and response details to the API's error log; skipped without a
        /// connection, since the post could not get through.
        /// </summary>
        private async Task SendLogErrorAsync(HttpClientApiException ex)
        {
            if (!await ConnectionService.IsApiNotifyVisible())
            {
                return;
            }

            var user = await GetUserAsync();
            var errorsRequest = new LogErrorsRequest()
            {
                Action = "POST",
                CrewId = user.CrewData.CrewId,
                AppVersion = _appInfoService.AppVersion,
                DateTimeOfError = DateTime.UtcNow,
                RequestBody = ex.Json,
                ResponseBody = ex.ResponseBody,
                ResponseCode = (int)ex.StatusCode,
                RequestHeader = ex.RequestHeader,
                URL = ex.Url?.ToString()
            };

            await _apiCaller.ExecuteAsync(async token =>
            {
                await _apiNotify.SendLogErrorsAsync(errorsRequest, token);
            });
        }

        /// <summary>
        /// Variant for failures without HTTP details: the report body goes in as the request body,
        /// the message and stack trace as the response, the title fills header and URL, and
        /// response code 1 is used.
        /// </summary>
        private async Task SendLogErrorAsync(Exception ex, PendingReport report)
        {
            if (!await ConnectionService.IsApiNotifyVisible())
            {
                return;
            }

            var user = await GetUserAsync();
            var errorsRequest = new LogErrorsRequest()
            {
                Action = "POST",
                CrewId = user.CrewData.CrewId,
                AppVersion = _appInfoService.AppVersion,
                DateTimeOfError = DateTime.UtcNow,
                RequestBody = report.SerializedReport,
                ResponseBody = ex.Message + ex.StackTrace,
                ResponseCode = 1,
                RequestHeader = report.ReportTitle,
                URL = report.ReportTitle
            };

            await _apiCaller.ExecuteAsync(async token =>
            {
                await _apiNotify.SendLogErrorsAsync(errorsRequest, token);
            });
        }

        /// <summary>
        /// Background entry point; it passes lastSend false, so only the 24-hour limit or a
        /// rejecting HTTP status can start the mail fallback.
        /// </summary>
        public async Task UpdateAsync()
        {
            await SendPendingReportsAsync(false);
        }

        /// <summary>
        /// Broadcasts a message so history count badges refresh.
        /// </summary>
        private void NotifyPendingReportBadges()
        {
            _messaging.Send("UpdateHistoryCount", "UpdateHistoryCount");
        }
    }
}
