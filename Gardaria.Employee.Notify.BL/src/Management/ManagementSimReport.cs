/*
 * Queues a SIM report for sending by the pending report service. Each signature and license photo
 * in the request is moved into its own PendingFile and replaced in the report by that file's Key.
 * The report is then serialized to JSON, and the files are attached to a PendingReport in the
 * order supervisor, supervised, licenses. Any exception goes through ProcessException and is
 * rethrown.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Gardaria.Employee.Notify.Api.Entities.Request.SIMAnswersRequest;
using Gardaria.Employee.Notify.Api.Entities.Response;
using Gardaria.Employee.Notify.BL.IManagement;
using Gardaria.Employee.Notify.Entities.DataModel;
using Gardaria.Employee.Notify.Entities.Enums;

namespace Gardaria.Employee.Notify.BL.Management
{
    public class ManagementSimReport : ManagementNotifyBase, IManagementSimReport
    {
        private readonly IManagementPendingReport _pendingReportManagement;

        public ManagementSimReport(IManagementPendingReport pendingReportManagement)
        {
            _pendingReportManagement = pendingReportManagement;
        }

        public async Task SendReportAsync(SimReportRequest report)
        {
            try
            {
                var supervisor = new PendingFile();
                var supervised = new PendingFile();

                // The file is copied out before the field is overwritten with the key; swapping
                // these two lines would lose the signature.
                supervisor.File = report.SupervisorSignature;
                report.SupervisorSignature = supervisor.Key;

                supervised.File = report.SupervisedSignature;
                report.SupervisedSignature = supervised.Key;

                var licensesPhotos = new List<string>();
                var pendingFile = new List<PendingFile>();

                foreach (var licensePhoto in report.LicensePhotos)
                {
                    var pending = new PendingFile
                    {
                        File = licensePhoto
                    };

                    pendingFile.Add(pending);
                    licensesPhotos.Add(pending.Key);
                }

                // Serialization comes after every substitution, so the JSON carries keys while the
                // file contents travel in FilesPendingToSend. Two license photos, for example,
                // give four pending files.
                report.LicensePhotos = licensesPhotos;

                var toSend = new PendingReport
                {
                    SerializedReport = JsonConvert.SerializeObject(report),
                    CreatedAt = DateTime.UtcNow,
                    ReportType = ReportEnum.SimReport,
                    ReportTitle = "SIM"
                };

                toSend.FilesPendingToSend.Add(supervisor);
                toSend.FilesPendingToSend.Add(supervised);
                toSend.FilesPendingToSend.AddRange(pendingFile);

                await _pendingReportManagement.SendReportAsync(toSend);
            }
            catch (Exception e)
            {
                await ProcessException(e);
                throw;
            }
        }
    }
}
