/*
 * Caches news items, pages them by descending NewsId and saves through the base upsert.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.DL.IRepository;
using Gardaria.Employee.Entities.DataModel;

namespace Gardaria.Employee.DL.Repository
{
    public class NewsRepository : BaseRepository<NewsEntity>, INewsRepository
    {
        public async Task DeleteAll()
        {
            await DeleteAllAsync();
        }

        public async Task<IEnumerable<NewsEntity>> GetNews(long id, int pagesize)
        {
            // Filters in memory after loading all rows: with NewsIds 1 to 10, id 8 and pagesize 3,
            // it returns 7, 6, 5. The result is lazily re-evaluated on each enumeration.
            var list = (await GetAllWithChildrenAsync().ConfigureAwait(false)).OrderByDescending(o => o.NewsId)
                .Where(o => o.NewsId < id).Take(pagesize);
            return list;
        }

        public async Task SaveNews(IEnumerable<NewsEntity> entities)
        {
            await InsertOrUpdateAllAsync(entities);
        }
    }
}
