/*
 * Attached file described by id, name and its content as a string.
 */
using System;
using System.Globalization;

namespace Gardaria.Employee.Notify.Entities.DataModel
{
    public class MocDetailFile
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string File { get; set; }
        /// <summary>
        /// The extension check ignores case, so "a.PNG" and "b.Jpg" both count; Name must not be
        /// null.
        /// </summary>
        public bool IsImage { get { return Name.EndsWith(".png", true, CultureInfo.InvariantCulture) || Name.EndsWith(".jpg", true, CultureInfo.InvariantCulture); } }
    }
}
