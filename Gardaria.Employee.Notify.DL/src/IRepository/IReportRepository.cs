/*
 * Extends the generic base repository for reports with lookup by id, a query that takes an
 * optional ReportFilter, and sub-report retrieval that can include sections.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.DL.IRepository;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Notify.DL.Filters;

namespace Gardaria.Employee.Notify.DL.IRepository
{
    public interface IReportRepository : IBaseRepository<Report>
    {
        Task<Report> GetById(string id);

        Task<IEnumerable<Report>> Get(ReportFilter filter = null);

        Task<IEnumerable<Report>> GetSubReports(string idReport, bool isMedicalReport, bool includeSections);
    }
}
