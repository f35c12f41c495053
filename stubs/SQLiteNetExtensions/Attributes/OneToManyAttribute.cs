// Stand-in for SQLiteNetExtensions: a collection of child rows that point back by foreign key.
using SQLite;

namespace SQLiteNetExtensions.Attributes
{
    /// <summary>
    /// The collection property is not a column: it holds the rows of the element type whose
    /// [ForeignKey] property names this entity's type and holds this entity's primary key.
    /// </summary>
    public class OneToManyAttribute : IgnoreAttribute
    {
        /// <summary>Operations carried on to the children.</summary>
        public CascadeOperation CascadeOperations { get; set; }
    }
}
