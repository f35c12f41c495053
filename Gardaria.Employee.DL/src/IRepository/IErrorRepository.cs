/*
 * Stores event traces: append one, read them all, or clear them through BaseRepository.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Entities.DataModel;

namespace Gardaria.Employee.DL.IRepository
{
    public interface IErrorRepository
    {
        Task Save(EventTrace error);
        Task<List<EventTrace>> GetAll();
        Task RemoveAll();
    }
}
