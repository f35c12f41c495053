/*
 * Implements a generic SQLite repository on sqlite-net and SQLiteNetExtensions, where each
 * operation gets a connection from the injected factory and makes one call on it. Concrete
 * repositories subclass it with an entity type, and the constructor creates that type's table
 * first. Inserts give an item a GUID id when it has none. Upserts look for an existing row by id
 * and then insert or update, and the batch versions await each item's write before the next.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross;
using WelsaLin.CrossCutting;
using Gardaria.Employee.DL.IRepository;
using Gardaria.Employee.DL.Platform;
using Gardaria.Employee.Entities.DataModel.Base;
using SQLite;
using SQLiteNetExtensionsAsync.Extensions;

namespace Gardaria.Employee.DL.Repository
{
    /// <summary>
    ///     https://www.sqlite.org/lang_expr.html
    ///     https://www.sqlite.org/lang.html
    ///     https://developer.xamarin.com/guides/android/application_fundamentals/data/part_3_using_sqlite_orm/
    ///     https://github.com/praeclarum/sqlite-net
    /// </summary>
    public abstract class BaseRepository<T> : IBaseRepository<T>
        where T : BaseEntity, new()
    {
        protected readonly ISqliteConnectionFactory _factory;

        /// <summary>
        /// Upserts of this type's rows run one at a time: a lookup and the write it decides on
        /// belong together, or two saves of one new item both insert it and the later one fails.
        /// </summary>
        private static readonly SemaphoreSlim _upsertLock = new SemaphoreSlim(1, 1);

        protected BaseRepository()
        {
            // An ISqliteConnectionFactory must be registered with the MvvmCross IoC provider
            // before any repository is constructed.
            _factory = Mvx.IoCProvider.Resolve<ISqliteConnectionFactory>();
            var conn = _factory.GetAsyncConnection();
            // Waited for, so the table exists before the repository's first query runs.
            conn.CreateTableAsync<T>().Wait();
        }

        /// <summary>
        ///     https://www.sqlite.org/lang_select.html
        /// </summary>
        public async Task<T> GetAsync(string id)
        {
            var conn = _factory.GetAsyncConnection();
            // FindAsync looks up by primary key and yields null when no row matches, which
            // InsertOrUpdateWithChildrenAsync uses to choose insert.
            return await conn.FindAsync<T>(id);
        }

        public async Task<T> GetWithChildrenAsync(string id)
        {
            var conn = _factory.GetAsyncConnection();
            return await conn.FindWithChildrenAsync<T>(id);
        }

        public async Task<List<T>> GetAllWithChildrenAsync()
        {
            // Passes recursive true, so children of children are loaded too, unlike a call that
            // gives only a filter.
            return await GetAllWithChildrenAsync(null, true);
        }

        public async Task<List<T>> GetAllWithChildrenAsync(Expression<Func<T, bool>> filter = null,
            bool recursive = false)
        {
            var conn = _factory.GetAsyncConnection();
            // A null filter reads every row; otherwise the expression is applied as the table
            // query's Where before children load.
            return await conn.GetAllWithChildrenAsync(filter, recursive);
        }

        /// <summary>
        /// A null lookup leads to an insert (with a GUID if the id is empty); otherwise the item
        /// and its children are updated.
        /// </summary>
        public async Task InsertOrUpdateWithChildrenAsync(T item)
        {
            // SemaphoreSlim is not reentrant, so nothing inside the try may call this method again
            // or it waits on itself.
            await _upsertLock.WaitAsync();
            try
            {
                var lookup = await GetAsync(item.Id);
                if (lookup == null)
                    await InsertWithChildrenAsync(item);
                else
                    await UpdateWithChildrenAsync(item);
            }
            finally
            {
                // Released in finally so a failed lookup or write does not block later upserts of
                // this type.
                _upsertLock.Release();
            }
        }

        public async Task InsertOrUpdateAsync(T item)
        {
            // Checks for an existing row with a LINQ query on Id, and writes only the item's own
            // columns, without children or the upsert lock.
            var lookup = await _factory.GetAsyncConnection().Table<T>().Where(o => o.Id == item.Id).FirstOrDefaultAsync();
            if (lookup == null)
                await InsertAsync(item);
            else
                await UpdateAsync(item);
        }

        public async Task InsertAsync(T item)
        {
            // Sets a fresh GUID string on the caller's own object when the id is null or empty, so
            // item.Id afterwards holds the stored key.
            if (string.IsNullOrEmpty(item.Id))
                item.Id = Guid.NewGuid().ToString();

            var conn = _factory.GetAsyncConnection();
            await conn.InsertAsync(item);
        }

        public async Task InsertWithChildrenAsync(T item)
        {
            if (string.IsNullOrEmpty(item.Id))
                item.Id = Guid.NewGuid().ToString();

            var conn = _factory.GetAsyncConnection();
            await conn.InsertWithChildrenAsync(item);
        }

        public async Task UpdateWithChildrenAsync(T item)
        {
            var conn = _factory.GetAsyncConnection();
            await conn.UpdateWithChildrenAsync(item);
        }

        /// https://github.com/oysteinkrog/SQLiteNetExtensions
        public async Task UpdateAsync(T item)
        {
            var conn = _factory.GetAsyncConnection();
            await conn.UpdateAsync(item);
        }

        /// <summary>
        ///     https://www.sqlite.org/lang_delete.html
        ///     https://github.com/oysteinkrog/SQLiteNetExtensions
        /// </summary>
        public virtual async Task DeleteAllIdsAsync(IEnumerable<T> items)
        {
            // Only ids are sent, so each item needs its Id set; the Select runs when the extension
            // enumerates it.
            var ids = items.Select(c => c.Id);
            var conn = _factory.GetAsyncConnection();
            await conn.DeleteAllIdsAsync<T>(ids);
        }

        /// <summary>
        ///     https://www.sqlite.org/lang_delete.html
        /// </summary>
        public async Task DeleteAsync(T item)
        {
            var conn = _factory.GetAsyncConnection();
            await conn.DeleteAsync(item);
        }

        /// <summary>
        ///     https://www.sqlite.org/lang_delete.html
        /// </summary>
        public async Task DeleteAllAsync()
        {
            // Reads the whole table, children of children included, just to get the objects to
            // delete.
            var items = await GetAllWithChildrenAsync();

            if (items.IsNullOrEmpty()) return;

            var conn = _factory.GetAsyncConnection();

            await conn.DeleteAllAsync(items);
        }

        /// <summary>
        ///     https://www.sqlite.org/lang_droptable.html
        /// </summary>
        public async Task DropTableAsync()
        {
            var conn = _factory.GetAsyncConnection();
            // Only the constructor calls CreateTableAsync, so nothing on this instance recreates
            // the table afterwards.
            await conn.DropTableAsync<T>();
        }

        public async Task<T> ExecuteScalarAsync(string sql, params object[] args)
        {
            var conn = _factory.GetAsyncConnection();
            return await conn.ExecuteScalarAsync<T>(sql, args);
        }

        public async Task<int> ExecuteAsync(string sql, params object[] args)
        {
            var conn = _factory.GetAsyncConnection();
            return await conn.ExecuteAsync(sql, args);
        }

        public async Task InsertOrUpdateAllWithChildrenAsync(IEnumerable<T> items)
        {
            // Count and ElementAt walk the sequence again on every pass, so it must yield the same
            // elements each time.
            for (var i = 0; i < items.Count(); i++)
                await InsertOrUpdateWithChildrenAsync(items.ElementAt(i));
        }

        public async Task InsertOrUpdateAllAsync(IEnumerable<T> items)
        {
            for (var i = 0; i < items.Count(); i++)
                await InsertOrUpdateAsync(items.ElementAt(i)).ConfigureAwait(false);
        }

        public async Task<int> GetItemsCount()
        {
            return await _factory.GetAsyncConnection().Table<T>().CountAsync();
        }
    }
}
