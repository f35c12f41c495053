using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Notify.Entities.DataModel;

namespace Gardaria.Employee.Notify.DL.IRepository
{
    /// <summary>
    /// Adds and removes pending reports one at a time through Insert and Delete, and reads all of
    /// them back.
    /// </summary>
    public interface IPendingReportRepository
    {
        Task<List<PendingReport>> GetAll();

        Task Insert(PendingReport report);

        Task Delete(PendingReport report);
    }
}
