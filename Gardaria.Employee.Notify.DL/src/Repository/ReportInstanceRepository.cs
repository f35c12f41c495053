/*
 * Data access for report instances on the shared base repository: each query loads all instances
 * with their children, then filters that list in memory by sending state, background flag, group
 * or completion. Writes and deletes pass through to base methods, and InsertOrUpdate saves
 * children too. AnyBackgroundPendingReports reuses GetBackgroundPendingReports to return both a
 * flag and the matching list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.DL.Repository;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Entities.Enums;
using Gardaria.Employee.Notify.DL.IRepository;

namespace Gardaria.Employee.Notify.DL.Repository
{
    public class ReportInstanceRepository : BaseRepository<ReportInstance>, IReportInstanceRepository
    {
        public ReportInstanceRepository() : base()
        {
        }

        /// <summary>
        /// Keeps instances still in the Sending state that are marked for background sending; gives
        /// an empty list when none match.
        /// </summary>
        public async Task<List<ReportInstance>> GetBackgroundPendingReports()
        {
            return (await this.GetAllWithChildrenAsync().ConfigureAwait(false))
                .Where(r => r.State.Equals(SendingStateEnum.Sending) && r.IsBackgroundSend).ToList();
        }

        /// <summary>
        /// Gives the first match in load order, or null when no instance with this report id is
        /// still sending and incomplete.
        /// </summary>
        public async Task<ReportInstance> GetNotCompletedByReportId(string id)
        {
            return (await GetAllWithChildrenAsync().ConfigureAwait(false))
                .FirstOrDefault(r => r.ReportId.Equals(id) && r.State.Equals(SendingStateEnum.Sending) && !r.Completed);
        }

        public async Task<ReportInstance> GetNotCompletedById(string id)
        {
            return (await GetAllWithChildrenAsync().ConfigureAwait(false))
                .FirstOrDefault(r => r.Id.Equals(id) && r.State.Equals(SendingStateEnum.Sending) && !r.Completed);
        }

        public async Task<KeyValuePair<bool, IEnumerable<ReportInstance>>> AnyBackgroundPendingReports()
        {
            var reports = await GetBackgroundPendingReports().ConfigureAwait(false);
            // The flag is true only for a non-empty list; the list is returned either way, so
            // callers need no second query.
            return new KeyValuePair<bool, IEnumerable<ReportInstance>>(reports != null && reports.Any(), reports);
        }

        public Task InsertOrUpdate(ReportInstance report)
        {
            return InsertOrUpdateWithChildrenAsync(report);
        }

        public Task Delete(ReportInstance report)
        {
            return DeleteAsync(report);
        }

        public Task DeleteAll()
        {
            return DeleteAllAsync();
        }

        public Task DeleteAllIdsAsync(List<ReportInstance> reports)
        {
            return base.DeleteAllIdsAsync(reports);
        }

        /// <summary>
        /// With the default completed of true, only instances already marked completed in the given
        /// state are returned; pass false to get unfinished ones.
        /// </summary>
        public async Task<List<ReportInstance>> GetPendingReportsByGroupId(string groupId, SendingStateEnum state, bool completed = true)
        {
            await this.GetAllWithChildrenAsync().ConfigureAwait(false);
            return (await this.GetAllWithChildrenAsync().ConfigureAwait(false))
                .Where(r => r.GroupId.Equals(groupId) && r.State.Equals(state) && r.Completed == completed)
                .ToList();
        }

        public async Task<List<ReportInstance>> GetAllPendingReports()
        {
            return (await GetAllWithChildrenAsync().ConfigureAwait(false)).Where(r => r.State.Equals(SendingStateEnum.Sending)).ToList();
        }
    }
}
