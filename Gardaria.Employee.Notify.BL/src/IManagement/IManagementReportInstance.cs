/*
 * Declares the async contract for report instances: sending now or saving for background sending,
 * retrying pending sends, counting and listing them, looking up not-completed ones, cloning,
 * deleting and saving.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Entities.Enums;

namespace Gardaria.Employee.Notify.BL.IManagement
{
    public interface IManagementReportInstance
    {
        /// <summary>
        /// isGroupClosed and storeLocalDbOnFail both default to true when a caller omits them.
        /// </summary>
        public Task SendReportAsync(ReportInstance report, bool isGroupClosed = true, bool storeLocalDbOnFail = true);
        public Task SaveReportForBackgroundSendAsync(ReportInstance report);
        public Task<bool> TrySendPendingReportsAsync();
        public Task<int> GetPendingReportsCountAsync();
        public Task DeleteAllAsync();
        public Task<IEnumerable<ReportInstance>> GetAllReportsAsync();
        public Task<ReportInstance> GetNotCompletedByReportIdAsync(string id);
        public Task<ReportInstance> GetNotCompletedByIdAsync(string id);
        public Task DeleteAsync(ReportInstance report);
        /// <summary>
        /// store defaults to false when a caller omits it.
        /// </summary>
        public Task<ReportInstance> CloneAsync(string id, bool store = false);
        public Task ForceToLastSendReportAsync();
        public Task SaveAsync(ReportInstance report);
        /// <summary>
        /// completed defaults to true when a caller omits it.
        /// </summary>
        public Task<List<ReportInstance>> GetPendingReportsByGroupIdAsync(string groupId, SendingStateEnum state, bool completed = true);
    }
}
