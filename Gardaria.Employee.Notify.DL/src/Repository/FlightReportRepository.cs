using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Gardaria.Employee.DL.Repository;
using Gardaria.Employee.Notify.DL.IRepository;
using Gardaria.Employee.Notify.Entities.DataModel.FlightReport;

namespace Gardaria.Employee.Notify.DL.Repository
{
    public class FlightReportRepository : BaseRepository<FlightReport>, IFlightReportRepository
    {
        /// <summary>
        /// A reset deletes every stored report before it inserts the given ones: a read waits for a
        /// reset under way, or a reload reading in between misses the reports kept only here (a
        /// new one not sent yet), and its own reset then drops them.
        /// </summary>
        private static readonly SemaphoreSlim _resetLock = new SemaphoreSlim(1, 1);

        public async Task<List<FlightReport>> GetAll()
        {
            await _resetLock.WaitAsync();
            try
            {
                return await GetAllWithChildrenAsync();
            }
            finally
            {
                _resetLock.Release();
            }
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
        /// Clears all stored reports, then inserts the given ones; a stored report given back keeps
        /// its Id, so a send in the background that saves it by that Id updates its row.
        /// </summary>
        public async Task Reset(List<FlightReport> reports)
        {
            await _resetLock.WaitAsync();
            try
            {
                await DeleteAllAsync();
                await InsertOrUpdateAllWithChildrenAsync(reports);
            }
            finally
            {
                _resetLock.Release();
            }
        }
    }
}
