/*
 * Narrow view of the configuration table: read all rows with children, upsert one, or clear it.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Entities.DataModel;

namespace Gardaria.Employee.DL.IRepository
{
    public interface IConfigRepository
    {
        Task<List<Configuration>> GetAllWithChildrenAsync();

        Task InsertOrUpdateWithChildrenAsync(Configuration config);

        Task DeleteAllAsync();
    }
}
