/*
 * Keeps pending reports in local storage: Insert writes a report with its child rows, updating one
 * stored under the same key, GetAll reads every stored report with children, and Delete removes
 * one.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.DL.Repository;
using Gardaria.Employee.Notify.DL.IRepository;
using Gardaria.Employee.Notify.Entities.DataModel;

namespace Gardaria.Employee.Notify.DL.Repository
{
    public class PendingReportRepository : BaseRepository<PendingReport>, IPendingReportRepository
    {
        public async Task Delete(PendingReport report)
        {
            await DeleteAsync(report);
        }

        public async Task<List<PendingReport>> GetAll()
        {
            // ConfigureAwait(false) lets the rest run without returning to the caller's context.
            return await GetAllWithChildrenAsync().ConfigureAwait(false);
        }

        public async Task Insert(PendingReport report)
        {
            await InsertOrUpdateWithChildrenAsync(report);
        }
    }
}
