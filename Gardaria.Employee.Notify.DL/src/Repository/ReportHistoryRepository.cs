/*
 * Thin wrapper over the shared base repository for report history records, passing each call
 * straight to the async base methods; GetPending narrows the loaded records to those whose
 * IsPending flag is set.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.DL.Repository;
using Gardaria.Employee.Notify.DL.IRepository;
using Gardaria.Employee.Notify.Entities.DataModel;

namespace Gardaria.Employee.Notify.DL.Repository
{
    public class ReportHistoryRepository : BaseRepository<ReportHistory>, IReportHistoryRepository
    {
        public ReportHistoryRepository() : base()
        {
        }

        public Task<List<ReportHistory>> Get()
        {
            return GetAllWithChildrenAsync();
        }

        /// <summary>
        /// Fetches a single history record by report id through the base GetAsync, with no further
        /// filtering.
        /// </summary>
        public Task<ReportHistory> Get(string reportId)
        {
            return GetAsync(reportId);
        }

        public Task<List<ReportHistory>> GetPending()
        {
            return GetAllWithChildrenAsync(o => o.IsPending);
        }

        public Task InsertOrUpdate(ReportHistory rh)
        {
            return InsertOrUpdateAsync(rh);
        }
    }
}
