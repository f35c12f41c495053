/*
 * Keeps UsabillaKey rows looked up by name, with upserts and deletes delegated to BaseRepository.
 */
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.DL.IRepository;
using Gardaria.Employee.Entities.DataModel.Usabilla;

namespace Gardaria.Employee.DL.Repository
{
    public class UsabillaKeyRepository : BaseRepository<UsabillaKey>, IUsabillaKeyRepository
    {
        public async Task<UsabillaKey> Get(string name)
        {
            // Filters by Name in the query without recursive child loading, then keeps the row
            // with the earliest LastUpdateUtc; null when no name matches.
            var data = (await GetAllWithChildrenAsync(x => x.Name == name)).OrderBy(x => x.LastUpdateUtc)
                .FirstOrDefault();
            return data;
        }

        public async Task InsertOrUpdate(UsabillaKey usabillaKey)
        {
            await InsertOrUpdateWithChildrenAsync(usabillaKey);
        }

        public async Task Remove(UsabillaKey usabillaKey)
        {
            await DeleteAsync(usabillaKey);
        }

        public async Task RemoveAll()
        {
            await DeleteAllAsync();
        }
    }
}
