// Stand-in for SQLiteNetExtensions: writing and deleting entities with their text blobs and children.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SQLite;

namespace SQLiteNetExtensions.Extensions
{
    /// <summary>
    /// Writes and deletes entities together with their text blobs and one-to-many children. A
    /// write runs its statements in no transaction of its own, as the library does (the async
    /// extensions run each operation under the connection's lock). A delete runs in one
    /// transaction.
    /// </summary>
    public static class WriteOperations
    {
        /// <summary>
        /// Inserts the element and writes its direct children; with <paramref name="recursive"/>
        /// every level below along relationships that cascade inserts.
        /// </summary>
        public static void InsertWithChildren(this SQLiteConnection conn, object element, bool recursive = false)
        {
            Relations.Write(conn, element, recursive, true, new HashSet<string>());
        }

        /// <summary>
        /// Updates the element and rewrites its direct children, deleting the stored children it
        /// no longer holds.
        /// </summary>
        public static void UpdateWithChildren(this SQLiteConnection conn, object element)
        {
            Relations.Write(conn, element, false, false, new HashSet<string>());
        }

        /// <summary>
        /// Deletes the objects and their direct children along relationships that cascade
        /// deletes; with <paramref name="recursive"/> every level below.
        /// </summary>
        public static void DeleteAll(this SQLiteConnection conn, IEnumerable objects, bool recursive = false)
        {
            var items = objects.Cast<object>().ToList();
            conn.RunInTransaction(() =>
            {
                var visited = new HashSet<string>();
                foreach (var item in items)
                    Relations.Delete(conn, item, recursive, visited);
            });
        }

        /// <summary>Deletes the rows of <typeparamref name="T"/> with the given primary keys.</summary>
        public static void DeleteAllIds<T>(this SQLiteConnection conn, IEnumerable<object> primaryKeyValues)
        {
            var keys = primaryKeyValues.ToList();
            conn.RunInTransaction(() =>
            {
                foreach (var key in keys)
                    conn.Delete<T>(key);
            });
        }
    }
}
