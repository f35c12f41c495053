/*
 * Queues an excess duty-time report for sending through the pending-report manager. The report is
 * converted into an API request, and the captain signature is split off into a PendingFile. The
 * request is serialized to JSON inside a PendingReport that also lists that file. Any failure is
 * first passed to the base class's ProcessException and then rethrown.
 */
using MvvmCross;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;
using Gardaria.Employee.Notify.BL.IManagement;
using Gardaria.Employee.Notify.Converter.IRequestConverter;
using Gardaria.Employee.Notify.Entities.DataModel;
using Gardaria.Employee.Notify.Entities.Enums;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Notify.BL.Management
{
    public class ManagementExcessActivityReport : ManagementNotifyBase, IManagementExcessActivityReport
    {
        private readonly IExcessActivityReportRequestConverter _dutyReportRequestConverter;
        private readonly IManagementPendingReport _pendingReportManagement;

        public ManagementExcessActivityReport(IExcessActivityReportRequestConverter dutyReportRequestConverter, IManagementPendingReport pendingReportManagement)
        {
            _dutyReportRequestConverter = dutyReportRequestConverter;
            _pendingReportManagement = pendingReportManagement;
        }

        public async Task SendReportAsync(DutyTimeExceedance report)
        {
            try
            {
                var request = _dutyReportRequestConverter.GetDutyReportRequest(report);
                // The signature is moved out of the request so that the serialized JSON carries
                // only the file's Key. The signature content travels separately in
                // FilesPendingToSend.
                var signatureFile = new PendingFile { File = request.CaptainSignature };
                request.CaptainSignature = signatureFile.Key;

                // CreatedAt is taken in UTC at the moment of queuing, not at send time.
                var pReport = new PendingReport()
                {
                    SerializedReport = JsonConvert.SerializeObject(request),
                    CreatedAt = DateTime.UtcNow,
                    ReportType = ReportEnum.DutyCrewActivityTimeExceedance,
                    ReportTitle = AppResources.Report_ExcessActivity_Title
                };
                pReport.FilesPendingToSend.Add(signatureFile);

                await _pendingReportManagement.SendReportAsync(pReport, false);
            }
            catch (Exception ex)
            {
                await ProcessException(ex);
                // The exception is rethrown after handling so that callers still see the failure.
                throw;
            }
        }
    }
}
