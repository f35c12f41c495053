/*
 * Maps event trace storage onto BaseRepository: reads return all traces with recursive children,
 * and clearing deletes every row.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.DL.IRepository;
using Gardaria.Employee.Entities.DataModel;

namespace Gardaria.Employee.DL.Repository
{
    public class ErrorRepository : BaseRepository<EventTrace>, IErrorRepository
    {
        public Task<List<EventTrace>> GetAll()
        {
            return GetAllWithChildrenAsync();
        }

        public Task RemoveAll()
        {
            return DeleteAllAsync();
        }

        public Task Save(EventTrace error)
        {
            // Always inserts, never upserts; an empty Id gets a GUID first.
            return InsertWithChildrenAsync(error);
        }
    }
}
