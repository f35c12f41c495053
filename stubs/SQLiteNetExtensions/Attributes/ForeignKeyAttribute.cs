// Stand-in for SQLiteNetExtensions: marks the column that holds the parent's primary key.
using System;

namespace SQLiteNetExtensions.Attributes
{
    /// <summary>
    /// The column holds the primary key of a row of <see cref="ForeignType"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ForeignKeyAttribute : Attribute
    {
        public ForeignKeyAttribute(Type foreignType)
        {
            ForeignType = foreignType;
        }

        /// <summary>Type of the entity the key points to.</summary>
        public Type ForeignType { get; }
    }
}
