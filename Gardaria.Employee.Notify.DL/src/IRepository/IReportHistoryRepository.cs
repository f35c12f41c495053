/*
 * Reads report history by report id, as a full list, or as pending entries only, and inserts or
 * updates a single history record.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Notify.Entities.DataModel;

namespace Gardaria.Employee.Notify.DL.IRepository
{
    public interface IReportHistoryRepository
    {
        Task<ReportHistory> Get(string reportId);

        Task<List<ReportHistory>> Get();

        Task<List<ReportHistory>> GetPending();

        Task InsertOrUpdate(ReportHistory rh);
    }
}
