/*
 * Stores settings rows by delegating to BaseRepository. Get returns all rows with recursive
 * children, InsertOrUpdate upserts under the base class lock, and RemoveAll deletes every row it
 * reads.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.DL.IRepository;
using Gardaria.Employee.Entities.DataModel;

namespace Gardaria.Employee.DL.Repository
{
    public class SettingsRepository : BaseRepository<Settings>, ISettingsRepository
    {
        public Task<List<Settings>> Get()
        {
            return GetAllWithChildrenAsync();
        }

        public Task InsertOrUpdate(Settings settings)
        {
            return InsertOrUpdateWithChildrenAsync(settings);
        }

        public Task RemoveAll()
        {
            return DeleteAllAsync();
        }
    }
}
