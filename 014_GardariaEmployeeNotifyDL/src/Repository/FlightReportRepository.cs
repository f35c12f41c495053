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
        /// Clears all stored reports, then inserts the given ones; a stored report given back keeps
        /// its Id, so a send in the background that saves it by that Id updates its row.
        /// </summary>
        public async Task Reset(List<FlightReport> reports)
        {
            await DeleteAllAsync();
            await InsertOrUpdateAllWithChildrenAsync(reports);
        }
    }
}
