// Stand-in for SQLiteNetExtensions: reading entities with their text blobs and children.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using SQLite;

namespace SQLiteNetExtensions.Extensions
{
    /// <summary>
    /// Reads entities together with their text blobs and one-to-many children.
    /// </summary>
    public static class ReadOperations
    {
        /// <summary>
        /// The row with primary key <paramref name="pk"/>, or null, with its direct children; with
        /// <paramref name="recursive"/> the children's children along relationships that cascade reads.
        /// </summary>
        public static T FindWithChildren<T>(this SQLiteConnection conn, object pk, bool recursive = false) where T : new()
        {
            var element = conn.Find<T>(pk);
            if (element != null)
                Relations.Read(conn, element, recursive, new HashSet<string>());
            return element;
        }

        /// <summary>
        /// All rows matching <paramref name="filter"/> (all rows when null), each with its children.
        /// </summary>
        public static List<T> GetAllWithChildren<T>(this SQLiteConnection conn, Expression<Func<T, bool>> filter = null, bool recursive = false) where T : new()
        {
            var query = conn.Table<T>();
            var elements = (filter == null ? query : query.Where(filter)).ToList();
            var visited = new HashSet<string>();
            foreach (var element in elements)
                Relations.Read(conn, element, recursive, visited);
            return elements;
        }
    }
}
