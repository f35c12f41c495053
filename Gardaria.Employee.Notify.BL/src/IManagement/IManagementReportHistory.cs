/*
 * Declares async operations to list report history, update pending entries with a message, and
 * insert or update one entry.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Notify.Entities.DataModel;

namespace Gardaria.Employee.Notify.BL.IManagement
{
    public interface IManagementReportHistory
    {
        public Task<List<ReportHistory>> Get();
        public Task UpdatePendingWithMsg(string msg);
        public Task InsertOrUpdate(ReportHistory rh);
    }
}
