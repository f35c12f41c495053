using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.DL.Repository;
using Gardaria.Employee.Notify.DL.IRepository;
using Gardaria.Employee.Notify.Entities.DataModel.FlightReport;

namespace Gardaria.Employee.Notify.DL.Repository
{
    public class FlightReportRepository : BaseRepository<FlightReport>, IFlightReportRepository
    {
        public Task<List<FlightReport>> GetAll()
        {
            return GetAllWithChildrenAsync();
        }

        public Task InsertOrUpdate(FlightReport report)
        {
            return InsertOrUpdateWithChildrenAsync(report);
        }

        public Task Delete(FlightReport report)
        {
            return DeleteAsync(report);
        }

        /// <summary>
        /// Clears all stored reports, then reinserts the given ones as new rows.
        /// </summary>
        public async Task Reset(List<FlightReport> reports)
        {
            await DeleteAllAsync();
            // Ids are nulled so each report is stored as a fresh row rather than matched to an old
            // one; this changes the caller's objects.
            reports.ForEach(r => r.Id = null);
            await InsertOrUpdateAllWithChildrenAsync(reports);
        }
    }
}
