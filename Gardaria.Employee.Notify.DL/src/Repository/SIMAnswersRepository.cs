/*
 * Stores SimQuestion answers through the shared base repository, reading and writing each answer
 * together with its child records.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.DL.Repository;
using Gardaria.Employee.Notify.DL.IRepository;
using Gardaria.Employee.Notify.Entities.DataModel;

namespace Gardaria.Employee.Notify.DL.Repository
{
    public class SIMAnswersRepository : BaseRepository<SimQuestion>, ISIMAnswersRepository
    {
        public async Task<List<SimQuestion>> GetAnswers()
        {
            // Children are loaded along with each question, so callers get complete answer data.
            return await GetAllWithChildrenAsync();
        }

        public async Task Reset(List<SimQuestion> answers)
        {
            // Deletes before inserting, so Reset replaces the stored set instead of merging into
            // it.
            await DeleteAllAsync();
            await InsertOrUpdateAllWithChildrenAsync(answers);
        }
    }
}
