/*
 * Saves report data entries, returns the ones GetNotSync selects, and removes all entries.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Entities.DataModel;

namespace Gardaria.Employee.Notify.DL.IRepository
{
    public interface IReportDataRepository
    {
        Task Save(ReportData data);

        Task<IEnumerable<ReportData>> GetNotSync();

        Task RemoveAll();
    }
}
