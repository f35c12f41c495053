/*
 * Declares an async contract returning the sections of a report, given its id string.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Entities.DataModel;

namespace Gardaria.Employee.Notify.BL.IManagement
{
    public interface IManagementReportSection
    {
        public Task<IEnumerable<ReportSection>> Get(string idReport);
    }
}
