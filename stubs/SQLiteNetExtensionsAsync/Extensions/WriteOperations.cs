// Stand-in for SQLiteNetExtensionsAsync: the writes of SQLiteNetExtensions on an async connection.
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using SQLite;
using SQLiteNetExtensions.Extensions;

namespace SQLiteNetExtensionsAsync.Extensions
{
    /// <summary>
    /// Runs the SQLiteNetExtensions writes on the connection behind an <see cref="SQLiteAsyncConnection"/>,
    /// off the calling thread and under the connection's lock.
    /// </summary>
    public static class WriteOperations
    {
        public static Task InsertWithChildrenAsync(this SQLiteAsyncConnection conn, object element, bool recursive = false)
        {
            return Locked.Run(conn, c => c.InsertWithChildren(element, recursive));
        }

        public static Task UpdateWithChildrenAsync(this SQLiteAsyncConnection conn, object element)
        {
            return Locked.Run(conn, c => c.UpdateWithChildren(element));
        }

        public static Task DeleteAllAsync(this SQLiteAsyncConnection conn, IEnumerable objects, bool recursive = false)
        {
            return Locked.Run(conn, c => c.DeleteAll(objects, recursive));
        }

        public static Task DeleteAllIdsAsync<T>(this SQLiteAsyncConnection conn, IEnumerable<object> primaryKeyValues)
        {
            return Locked.Run(conn, c => c.DeleteAllIds<T>(primaryKeyValues));
        }
    }
}
