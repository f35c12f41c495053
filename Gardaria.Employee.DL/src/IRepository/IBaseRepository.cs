/*
 * Declares the generic SQLite data access contract that BaseRepository implements for one entity
 * type. It covers id lookups, inserts, updates, upserts, deletes and raw SQL, each in a plain form
 * and a "WithChildren" form that also reads or writes related rows.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Gardaria.Employee.DL.IRepository
{
    public interface IBaseRepository<T>
    {
        Task<T> GetAsync(string id);
        Task<T> GetWithChildrenAsync(string id);

        Task InsertAsync(T item);
        Task InsertWithChildrenAsync(T item);

        Task UpdateAsync(T item);
        Task UpdateWithChildrenAsync(T item);

        Task InsertOrUpdateAllWithChildrenAsync(IEnumerable<T> items);
        Task InsertOrUpdateWithChildrenAsync(T item);

        Task InsertOrUpdateAllAsync(IEnumerable<T> items);

        Task InsertOrUpdateAsync(T item);

        Task<List<T>> GetAllWithChildrenAsync();
        /// <summary>
        /// The parameterless overload loads children recursively, but a call that passes only a
        /// filter reaches this one with recursive false.
        /// </summary>
        Task<List<T>> GetAllWithChildrenAsync(Expression<Func<T, bool>> filter = null, bool recursive = false);

        Task DeleteAsync(T item);
        Task DeleteAllAsync();
        Task DeleteAllIdsAsync(IEnumerable<T> items);

        Task DropTableAsync();

        Task<T> ExecuteScalarAsync(string sql, params object[] args);
        Task<int> ExecuteAsync(string sql, params object[] args);
        Task<int> GetItemsCount();
    }
}
