/*
 * Treats the stored deferred aircraft as a set that Reset replaces whole, deleting every row
 * before inserting the given ones with their child rows; GetAll reads them back with children.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.DL.Repository;
using Gardaria.Employee.Notify.DL.IRepository;
using Gardaria.Employee.Notify.Entities.DataModel;

namespace Gardaria.Employee.Notify.DL.Repository
{
    public class DeferredAircraftRepository : BaseRepository<DeferredAirCraft>, IDeferredAircraftRepository
    {
        public async Task<IEnumerable<DeferredAirCraft>> GetAll()
        {
            return await GetAllWithChildrenAsync();
        }

        public async Task Reset(IEnumerable<DeferredAirCraft> deferredAirCrafts)
        {
            // If the insert fails after this delete, no aircraft remain stored.
            await base.DeleteAllAsync();
            await base.InsertOrUpdateAllWithChildrenAsync(deferredAirCrafts);
        }
    }
}
