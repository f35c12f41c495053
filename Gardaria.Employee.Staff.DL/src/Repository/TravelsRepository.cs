/*
 * Stores standby request builder records through the shared base repository. The id-based Get
 * loads every record with its children and filters them in memory. The expression-based Get passes
 * its filter to the base loader and keeps the first result. Insert, remove and remove-all hand off
 * directly to the base repository.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.DL.Repository;
using Gardaria.Employee.Staff.DL.IRepository;
using Gardaria.Employee.Staff.Entities.DataModel.Travels;

namespace Gardaria.Employee.Staff.DL.Repository
{
    public class TravelsRepository : BaseRepository<StandbyRequestBuilderDto>, ITravelsRepository
    {
        public async Task<StandbyRequestBuilderDto> Get(string requestId, string id)
        {
            var requests = await GetAllWithChildrenAsync();

            // With a null or empty id, the most recently updated record for the request wins: of
            // two records for one request, the later-updated one returns.
            if(String.IsNullOrEmpty(id))
                return requests.Where(x => x.RequestId == requestId).OrderByDescending(y => y.LastUpdateUtc).FirstOrDefault();

            return requests.FirstOrDefault(x => x.RequestId == requestId && x.Id == id);
        }

        public async Task<StandbyRequestBuilderDto> Get(System.Linq.Expressions.Expression<Func<StandbyRequestBuilderDto, bool>> filter)
        {
            // The null-conditional yields null instead of throwing when the loader returns null.
            return await Task.FromResult((await GetAllWithChildrenAsync(filter))?.FirstOrDefault());
        }

        public async Task InsertOrUpdateWithChildren(StandbyRequestBuilderDto builderContainer)
        {
            await InsertOrUpdateWithChildrenAsync(builderContainer);
        }

        public async Task Remove(StandbyRequestBuilderDto builderContainer)
        {
            await DeleteAsync(builderContainer);
        }

        public async Task RemoveAll()
        {
            await DeleteAllAsync();
        }
    }
}
