/*
 * Reads every settings row, upserts one with its children, or clears the table.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Entities.DataModel;

namespace Gardaria.Employee.DL.IRepository
{
    public interface ISettingsRepository
    {
        Task<List<Settings>> Get();
        Task InsertOrUpdate(Settings settings);
        Task RemoveAll();
    }
}
