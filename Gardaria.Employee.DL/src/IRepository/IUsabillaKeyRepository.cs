/*
 * Stores UsabillaKey rows found by name: fetch one, upsert, remove one, or clear all.
 */
using System.Threading.Tasks;
using Gardaria.Employee.Entities.DataModel.Usabilla;

namespace Gardaria.Employee.DL.IRepository
{
    public interface IUsabillaKeyRepository
    {
        Task<UsabillaKey> Get(string name);
        Task InsertOrUpdate(UsabillaKey usabillaKey);
        Task Remove(UsabillaKey usabillaKey);
        Task RemoveAll();
    }
}
