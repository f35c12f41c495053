// Stand-in for SQLiteNetExtensionsAsync: runs a synchronous operation on a worker thread, one at a
// time on its connection (under the connection and the async connection's locks).
using System;
using System.Threading.Tasks;
using SQLite;

namespace SQLiteNetExtensionsAsync.Extensions
{
    internal static class Locked
    {
        public static Task<T> Run<T>(SQLiteAsyncConnection conn, Func<SQLiteConnection, T> operation)
        {
            return Task.Run(() =>
            {
                var connection = conn.GetConnection();

                // A connection opened full-mutex (as the app opens its one) skips sqlite-net's own
                // lock; the writes' transactions must still not interleave on it.
                lock (connection)
                using (connection.Lock())
                {
                    return operation(connection);
                }
            });
        }

        public static Task Run(SQLiteAsyncConnection conn, Action<SQLiteConnection> operation)
        {
            return Run(conn, c =>
            {
                operation(c);
                return true;
            });
        }
    }
}
