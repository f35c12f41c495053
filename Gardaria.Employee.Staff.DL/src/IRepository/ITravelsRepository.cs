/*
 * Declares asynchronous storage of standby request builder records: fetch one by request id and id
 * or by an expression filter, insert or update it with its child records, and remove one or all.
 */
using System.Linq.Expressions;
using System.Threading.Tasks;
using Gardaria.Employee.Staff.Entities.DataModel.Travels;

namespace Gardaria.Employee.Staff.DL.IRepository
{
    public interface ITravelsRepository
    {
        Task<StandbyRequestBuilderDto> Get(string requestId, string id);
        Task<StandbyRequestBuilderDto> Get(Expression<System.Func<StandbyRequestBuilderDto, bool>> filter);
        Task InsertOrUpdateWithChildren(StandbyRequestBuilderDto builderContainer);
        Task Remove(StandbyRequestBuilderDto builderContainer);
        Task RemoveAll();
    }
}
