using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.DL.IRepository;
using Gardaria.Employee.Entities.DataModel;

namespace Gardaria.Employee.Notify.DL.IRepository
{
    /// <summary>
    /// Adds to the generic base repository for report sections a lookup by report id and a
    /// GetSimilars query keyed the same way.
    /// </summary>
    public interface IReportSectionRepository : IBaseRepository<ReportSection>
    {
        Task<IEnumerable<ReportSection>> Get(string idReport);

        Task<IEnumerable<ReportSection>> GetSimilars(string idReport);
    }
}
