/*
 * Manages stored report instances. It inserts or updates one and deletes them singly, by list or
 * all at once. It also queries pending or not completed instances by report id, instance id, or
 * group id together with a sending state.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Entities.Enums;

namespace Gardaria.Employee.Notify.DL.IRepository
{
    public interface IReportInstanceRepository
    {
        Task InsertOrUpdate(ReportInstance report);

        Task<List<ReportInstance>> GetBackgroundPendingReports();

        Task<ReportInstance> GetNotCompletedByReportId(string id);

        Task<ReportInstance> GetNotCompletedById(string id);

        /// <summary>
        /// Returns a flag and a sequence of instances together as one pair.
        /// </summary>
        Task<KeyValuePair<bool, IEnumerable<ReportInstance>>> AnyBackgroundPendingReports();

        Task Delete(ReportInstance report);

        Task DeleteAll();

        Task DeleteAllIdsAsync(List<ReportInstance> reports);

        /// <summary>
        /// completed is true when the caller omits it.
        /// </summary>
        Task<List<ReportInstance>> GetPendingReportsByGroupId(string groupId, SendingStateEnum state, bool completed = true);

        Task<List<ReportInstance>> GetAllPendingReports();

    }
}
