/*
 * Treats stored line check reports as a set that Reset replaces whole: it awaits DeleteAll, which
 * clears the table, then inserts the given reports with their children. GetAll reads them back
 * with children.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.DL.Repository;
using Gardaria.Employee.Notify.DL.IRepository;
using WelsaLin.Domain.LineCheck.ValueObject;

namespace Gardaria.Employee.Notify.DL.Repository
{
    public class LineCheckReportRepository : BaseRepository<LineCheckReport>, ILineCheckReportRepository
    {
        public async Task<List<LineCheckReport>> GetAll()
        {
            return await GetAllWithChildrenAsync();
        }

        public async Task Reset(List<LineCheckReport> report)
        {
            // If the insert below fails, the table is left empty.
            await DeleteAll();
            await InsertOrUpdateAllWithChildrenAsync(report);
        }

        public async Task DeleteAll()
        {
            await DeleteAllAsync();
        }
    }
}
