using System;

namespace Gardaria.Employee.Entities.Attributes
{
    /// <summary>
    /// Not droppable attribute
    /// </summary>
    public class NotDroppableAttribute : Attribute
    {
        /// <summary>
        /// Marker with no data; only its presence on a type carries meaning.
        /// </summary>
        public NotDroppableAttribute()
        {
        }
    }
}
