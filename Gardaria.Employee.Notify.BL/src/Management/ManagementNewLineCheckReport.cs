/*
 * Keeps new-format line check reports in a local repository and sends them as a pending report.
 * Sending moves each request's supervisor and supervised signatures into PendingFile entries,
 * leaves only their keys in the requests, serializes the list and passes it to
 * IManagementPendingReport under the line check report type and title. Local reports are deleted
 * after the send attempt, whether it succeeds or throws.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelsaLin.Domain.LineCheck.ValueObject;
using Gardaria.Employee.Notify.Entities.Enums;
using Gardaria.Employee.Notify.Api.Entities.Request.Line_Check_Request;
using Gardaria.Employee.Notify.BL.IManagement;
using Gardaria.Employee.Notify.DL.IRepository;
using Gardaria.Employee.Notify.Entities.DataModel;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Notify.BL.Management
{
    public class ManagementNewLineCheckReport : ManagementNotifyBase, IManagementNewLineCheckReport
    {
        private readonly INewLineCheckReportRepository _reportRepository;
        private readonly IManagementPendingReport _managementPendingReport;

        public ManagementNewLineCheckReport(INewLineCheckReportRepository reportRepository, IManagementPendingReport managementPendingReport)
        {
            _reportRepository = reportRepository;
            _managementPendingReport = managementPendingReport;
        }

        public async Task ResetAsync(List<NewLineCheckReport> report)
        {
            await _reportRepository.Reset(report);
        }

        /// <summary>
        /// First stored report, or null when nothing is saved.
        /// </summary>
        public async Task<NewLineCheckReport> GetAsync()
        {
            var allReports = await _reportRepository.GetAll();
            return allReports.FirstOrDefault();
        }

        public async Task DeleteAllAsync()
        {
            await _reportRepository.DeleteAll();
        }

        public async Task SendAsync(List<LineCheckReportRequest> reports)
        {
            try
            {
                var pendingFiles = new List<PendingFile>();
                // Two pending files per request; the signature fields are overwritten with the
                // file keys before serialization, so the JSON holds keys and each signature
                // travels as a separate file.
                reports.ForEach(report =>
                {
                    var signId = new PendingFile() { File = report.SupervisorSignature };
                    var signEx = new PendingFile() { File = report.SupervisedSignature };
                    report.SupervisorSignature = signId.Key;
                    report.SupervisedSignature = signEx.Key;
                    pendingFiles.Add(signId);
                    pendingFiles.Add(signEx);
                });

                // The report type and title are the same line check values the other line check
                // manager uses, so both kinds reach the pending queue labelled alike.
                PendingReport pendingReport = new PendingReport
                {
                    SerializedReport = JsonConvert.SerializeObject(reports),
                    CreatedAt = DateTime.UtcNow,
                    ReportType = ReportEnum.LC,
                    ReportTitle = AppResources.Report_LC_Title,
                    FilesPendingToSend = pendingFiles
                };

                // Delivery is handed to the pending report manager, with false as the second
                // argument.
                await _managementPendingReport.SendReportAsync(pendingReport, false);

                await _reportRepository.DeleteAll();
            }
            catch (Exception e)
            {
                await ProcessException(e);
                // Stored reports are removed on failure too, after ProcessException, and the
                // exception is then rethrown to the caller.
                await _reportRepository.DeleteAll();
                throw;
            }
        }

        public async Task<List<NewLineCheckReport>> GetAllAsync()
        {
            return await _reportRepository.GetAll();
        }
    }
}
