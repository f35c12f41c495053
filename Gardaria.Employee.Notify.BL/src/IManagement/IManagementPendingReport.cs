/*
 * Declares sending one PendingReport or all pending ones, both with lastSend defaulting to false,
 * and counting pending reports.
 */
using System.Threading.Tasks;
using Gardaria.Employee.Notify.Entities.DataModel;

namespace Gardaria.Employee.Notify.BL.IManagement
{
    public interface IManagementPendingReport
    {
        Task SendReportAsync(PendingReport report, bool lastSend = false);

        Task<bool> SendPendingReportsAsync(bool lastSend = false);
        Task<int> GetPendingReportsCountAsync();
    }
}
