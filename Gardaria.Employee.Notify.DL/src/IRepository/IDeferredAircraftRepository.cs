/*
 * Reads all stored deferred aircraft records and accepts a full new set of them through Reset.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Notify.Entities.DataModel;

namespace Gardaria.Employee.Notify.DL.IRepository
{
    public interface IDeferredAircraftRepository
    {
        Task<IEnumerable<DeferredAirCraft>> GetAll();

        Task Reset(IEnumerable<DeferredAirCraft> deferredAirCrafts);
    }
}
