/*
 * Keeps line check reports in a local repository and sends them as a pending report. Sending moves
 * each report's two signatures out into separate PendingFile entries, leaves only their keys in
 * the report, serializes the list and hands the result to IManagementPendingReport. The local
 * reports are deleted after a send attempt whether it succeeds or fails.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelsaLin.Domain.LineCheck.ValueObject;
using Gardaria.Employee.Notify.Api.Entities.Request.Line_Check_Request;
using Gardaria.Employee.Notify.BL.IManagement;
using Gardaria.Employee.Notify.DL.IRepository;
using Gardaria.Employee.Notify.Entities.DataModel;
using Gardaria.Employee.Notify.Entities.Enums;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Notify.BL.Management
{
    public class ManagementLineCheckReport : ManagementNotifyBase, IManagementLineCheckReport
    {
        private readonly ILineCheckReportRepository _reportRepository;
        private readonly IManagementPendingReport _managementPendingReport;

        public ManagementLineCheckReport(ILineCheckReportRepository reportRepository, IManagementPendingReport managementPendingReport)
        {
            _reportRepository = reportRepository;
            _managementPendingReport = managementPendingReport;
        }

        public async Task ResetAsync(List<LineCheckReport> report)
        {
            await _reportRepository.Reset(report);
        }

        /// <summary>
        /// Returns the first stored report, or null when the repository is empty.
        /// </summary>
        public async Task<LineCheckReport> GetAsync()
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
                // Each report yields two pending files, so N reports give 2N files. The signature
                // fields are replaced by the files' keys before serialization below, so the JSON
                // carries keys instead of signature content.
                reports.ForEach(report =>
                {
                    var signId = new PendingFile() { File = report.SupervisorSignature };
                    var signEx = new PendingFile() { File = report.SupervisedSignature };
                    report.SupervisorSignature = signId.Key;
                    report.SupervisedSignature = signEx.Key;
                    pendingFiles.Add(signId);
                    pendingFiles.Add(signEx);
                });

                // An empty list still produces a pending report, with "[]" as the serialized
                // content and no files.
                PendingReport pendingReport = new PendingReport
                {
                    SerializedReport = JsonConvert.SerializeObject(reports),
                    CreatedAt = DateTime.UtcNow,
                    ReportType = ReportEnum.LC,
                    ReportTitle = AppResources.Report_LC_Title,
                    FilesPendingToSend = pendingFiles
                };

                // The pending report manager takes over delivery from here; the second argument is
                // passed as false.
                await _managementPendingReport.SendReportAsync(pendingReport, false);
                
                await _reportRepository.DeleteAll();
            }
            catch (Exception e)
            {
                await ProcessException(e);
                // Local reports are cleared even when sending failed, so they cannot be resent
                // from this repository; the original exception is then rethrown.
                await _reportRepository.DeleteAll();
                throw;
            }
        }

        public async Task<List<LineCheckReport>> GetAllAsync()
        {
            return await _reportRepository.GetAll();
        }
    }
}
