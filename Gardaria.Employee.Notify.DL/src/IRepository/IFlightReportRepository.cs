/*
 * Maintains stored flight reports: inserts or updates one, deletes one, reads them all, or passes
 * a whole list to Reset.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Notify.Entities.DataModel.FlightReport;

namespace Gardaria.Employee.Notify.DL.IRepository
{
    public interface IFlightReportRepository
    {
        Task InsertOrUpdate(FlightReport report);

        Task Reset(List<FlightReport> reports);

        Task Delete(FlightReport report);

        Task<List<FlightReport>> GetAll();
    }
}
