// Stand-in for SQLiteNetExtensions: a property stored as JSON in a text column.
using SQLite;

namespace SQLiteNetExtensions.Attributes
{
    /// <summary>
    /// The property is not a column: it is stored as JSON in the text property named here and
    /// rebuilt from it when the entity is read with its children.
    /// </summary>
    public class TextBlobAttribute : IgnoreAttribute
    {
        public TextBlobAttribute(string textProperty)
        {
            TextProperty = textProperty;
        }

        /// <summary>Name of the string property that holds the JSON text.</summary>
        public string TextProperty { get; }
    }
}
