// Stand-in for SQLiteNetExtensions: which operations a relationship passes on to its children.
using System;

namespace SQLiteNetExtensions.Attributes
{
    /// <summary>
    /// Operations on an entity that are carried on to the children of a relationship.
    /// </summary>
    [Flags]
    public enum CascadeOperation
    {
        /// <summary>Children are read with the entity.</summary>
        CascadeRead = 1,

        /// <summary>Children are written with the entity.</summary>
        CascadeInsert = 2,

        /// <summary>Children are deleted with the entity.</summary>
        CascadeDelete = 4,

        /// <summary>Read, insert and delete.</summary>
        All = CascadeRead | CascadeInsert | CascadeDelete
    }
}
