// Stand-in for SQLiteNetExtensionsAsync: the reads of SQLiteNetExtensions on an async connection.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using SQLite;
using SQLiteNetExtensions.Extensions;

namespace SQLiteNetExtensionsAsync.Extensions
{
    /// <summary>
    /// Runs the SQLiteNetExtensions reads on the connection behind an <see cref="SQLiteAsyncConnection"/>,
    /// off the calling thread and under the connection's lock.
    /// </summary>
    public static class ReadOperations
    {
        public static Task<T> FindWithChildrenAsync<T>(this SQLiteAsyncConnection conn, object pk, bool recursive = false) where T : new()
        {
            return Locked.Run(conn, c => c.FindWithChildren<T>(pk, recursive));
        }

        public static Task<List<T>> GetAllWithChildrenAsync<T>(this SQLiteAsyncConnection conn, Expression<Func<T, bool>> filter = null, bool recursive = false) where T : new()
        {
            return Locked.Run(conn, c => c.GetAllWithChildren(filter, recursive));
        }
    }
}
