/*
 * Appends report events as plain inserts without children; an event with an empty Id gets a new
 * GUID first.
 */
using System.Threading.Tasks;
using Gardaria.Employee.DL.IRepository;
using Gardaria.Employee.Entities.DataModel;

namespace Gardaria.Employee.DL.Repository
{
    public class ReportEventRepository : BaseRepository<ReportsEvent>, IReportEventRepository
    {
        public Task Insert(ReportsEvent reportsEvent)
        {
            return InsertAsync(reportsEvent);
        }
    }
}
