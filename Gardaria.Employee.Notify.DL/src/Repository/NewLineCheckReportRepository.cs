/*
 * Treats stored new line check reports as a set: Reset awaits DeleteAll to clear the table, then
 * inserts the given reports with their children. GetAll returns every stored report with children.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.DL.Repository;
using Gardaria.Employee.Notify.DL.IRepository;
using WelsaLin.Domain.LineCheck.ValueObject;

namespace Gardaria.Employee.Notify.DL.Repository
{
    public class NewLineCheckReportRepository : BaseRepository<NewLineCheckReport>, INewLineCheckReportRepository
    {
        public async Task<List<NewLineCheckReport>> GetAll()
        {
            return await GetAllWithChildrenAsync();
        }

        public async Task Reset(List<NewLineCheckReport> report)
        {
            // An empty list leaves no reports stored, as does a failed insert.
            await DeleteAll();
            await InsertOrUpdateAllWithChildrenAsync(report);
        }

        public async Task DeleteAll()
        {
            await DeleteAllAsync();
        }
    }
}
