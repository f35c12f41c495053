/*
 * Declares paged news retrieval keyed by the last shown creation date and id, with a page size and
 * two load flags.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Entities.DataModel;

namespace Gardaria.Employee.Services.IServices
{
    public interface INewsService
    {
        Task<IEnumerable<NewsEntity>> GetNewsWithPagination(string lastCreatedDatedShowed, long lastIDShowed, int pageSize, bool forceFromApi, bool fastLoad);
    }
}
